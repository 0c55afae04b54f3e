// Stand-in for WPF's PresentationFramework: MessageBox, shown through Windows Forms.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => (MessageBoxResult)Forms.MessageBox.Show(messageBoxText);
    }
}
