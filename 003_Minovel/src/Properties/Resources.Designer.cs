namespace Minovel.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// メニューの画像 (blank placeholders, Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Minovel.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        private static Bitmap B([CallerMemberName] string n = null) => (Bitmap)ResourceManager.GetObject(n, Culture);

        internal static Bitmap Reload => B();
        internal static Bitmap Underline => B();
        internal static Bitmap arrow_down => B();
        internal static Bitmap arrow_left => B();
        internal static Bitmap arrow_redo => B();
        internal static Bitmap arrow_refresh => B();
        internal static Bitmap arrow_refresh_small => B();
        internal static Bitmap arrow_right => B();
        internal static Bitmap arrow_rotate_clockwise => B();
        internal static Bitmap arrow_undo => B();
        internal static Bitmap arrow_up => B();
        internal static Bitmap attach => B();
        internal static Bitmap basket => B();
        internal static Bitmap bell => B();
        internal static Bitmap book_next => B();
        internal static Bitmap bullet_wrench => B();
        internal static Bitmap clock => B();
        internal static Bitmap cog => B();
        internal static Bitmap cog_edit => B();
        internal static Bitmap color_swatch => B();
        internal static Bitmap color_wheel => B();
        internal static Bitmap comment => B();
        internal static Bitmap comment_add => B();
        internal static Bitmap comment_delete => B();
        internal static Bitmap computer => B();
        internal static Bitmap cross => B();
        internal static Bitmap cursor => B();
        internal static Bitmap cut => B();
        internal static Bitmap door_out => B();
        internal static Bitmap emoticon_smile => B();
        internal static Bitmap error => B();
        internal static Bitmap error_delete => B();
        internal static Bitmap folder => B();
        internal static Bitmap font => B();
        internal static Bitmap foward => B();
        internal static Bitmap html => B();
        internal static Bitmap information => B();
        internal static Bitmap keyboard => B();
        internal static Bitmap keyboard_delete => B();
        internal static Bitmap lightbulb => B();
        internal static Bitmap locked => B();
        internal static Bitmap lorry => B();
        internal static Bitmap medal_gold_1 => B();
        internal static Bitmap mouse => B();
        internal static Bitmap new_id => B();
        internal static Bitmap package => B();
        internal static Bitmap package_green => B();
        internal static Bitmap page => B();
        internal static Bitmap page_add => B();
        internal static Bitmap page_attach => B();
        internal static Bitmap page_copy => B();
        internal static Bitmap page_delete => B();
        internal static Bitmap page_refresh => B();
        internal static Bitmap page_save => B();
        internal static Bitmap page_white_delete => B();
        internal static Bitmap page_white_find => B();
        internal static Bitmap page_white_text => B();
        internal static Bitmap paste_plain => B();
        internal static Bitmap pause => B();
        internal static Bitmap pencil => B();
        internal static Bitmap pencil_delete => B();
        internal static Bitmap play => B();
        internal static Bitmap record => B();
        internal static Bitmap rev => B();
        internal static Bitmap shape_move_backwards => B();
        internal static Bitmap sound => B();
        internal static Bitmap stop1 => B();
        internal static Bitmap style_edit => B();
        internal static Bitmap table_add => B();
        internal static Bitmap table_relationship => B();
        internal static Bitmap tag => B();
        internal static Bitmap text_superscript => B();
        internal static Bitmap thumb_up => B();
    }
}
