/*
 * Holds one assist condition: a condition type, the list of parameter values it uses, and a
 * boolean flag, each exposed through a plain get/set property.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CppBllWrapper
{
    public class AssistConditionData
    {
        private ConditionType conditionType;
        private List<AssistConditionParamValue> parameters;
        private bool isGreater;

        public ConditionType condType
        {
            get { return conditionType; }
            set { conditionType = value; }
        }
        public List<AssistConditionParamValue> paramList
        {
            get { return parameters; }
            set { parameters = value; }
        }
        public bool greate
        {
            // U1 marshals the flag as a single byte, so native code sees 0 or 1 instead of the
            // default four-byte Win32 BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isGreater; }
            
            [param: MarshalAs(UnmanagedType.U1)]
            set { isGreater = value; }
        }
    }
}
