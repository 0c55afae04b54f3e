using System.Reflection;
using System;
using TelvaNia;

namespace DalnoRo
{
    /// <summary>
    /// Holds one loaded library at a time; Ready is true only after a load that found the named
    /// type, and false after a failed load, a call with no type, or an unload.
    /// </summary>
    public class CommDLL
    {
        public Assembly CUnit;
        public Module CModule;
        public Type CType;
        public string Module_DLLName;
        public string Module_NSName;
        public bool Ready;
        public void Load_CommLib(string DLL_Name, string Module_Name)
        {
            CUnit = Assembly.LoadFrom(DLL_Name);
            // GetModule matches by module name, so DLL_Name must work both as the load path and as
            // the module name.
            CModule = CUnit.GetModule(DLL_Name);
            CType = CModule.GetType(Module_Name);
            if (CType != null)
            {
                Module_DLLName = DLL_Name;
                Module_NSName = Module_Name;
                Ready = true;
            }
            else
            {
                CUnit = null;
                CModule = null;
                Ready = false;
            }
        }
        public void Call_CommLib_Function(string FunctionName, JsonConverter Command)
        {
            if (CType != null)
            {
                // A new instance is created on every call, so no state carries between commands.
                Object CObj = Activator.CreateInstance(CType);
                Type[] ps = new Type[1];
                string[] psvalue = new string[1];
                ps[0] = typeof(string);
                psvalue[0] = Command.ToString();
                // Only a public method taking a single string parameter matches.
                CType.GetMethod(FunctionName, ps).Invoke(CObj, psvalue);
            }
            else {
                Ready = false;
            }
        }
        public void UnLoad_CommLib()
        {
            CUnit = null;
            CModule = null;
            CType = null;
            Ready = false;
        }
    }
}
