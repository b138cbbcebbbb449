using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WifiC4Config.Command.Model
{
    /// <summary>
    /// One device setting ("dict" item) and its current value.
    /// </summary>
    public class DictItem
    {
        public short DictId { get; set; }
        public string DictValue { get; set; }
        public string Description { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Display text → stored value; null where the value is free text.
        /// </summary>
        public Dictionary<string, string> ValueDescription { get; set; }
        /// <summary>
        /// Regular expression a value must match; null where any value goes.
        /// </summary>
        public string Pattern { get; set; }

        public bool Verify(string value, out string errorInfo)
        {
            errorInfo = "";
            if (string.IsNullOrEmpty(value))
                errorInfo = "参数值不能为空";
            else if (Pattern != null && !Regex.IsMatch(value, Pattern))
                errorInfo = "参数格式不正确";
            return errorInfo == "";
        }
    }
}
