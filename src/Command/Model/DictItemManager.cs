/*
 * Holds the fixed table of settings the program knows, keyed by id, behind a single instance
 * created on first use. DictIds gives the ids to ask the device for, and CreateDict pairs an id
 * with a value the device sent. It builds a new item that carries the table's description,
 * read-only flag, choices and pattern.
 */
using System.Collections.Generic;
using System.Linq;

namespace WifiC4Config.Command.Model
{
    /// <summary>
    /// The table of the device's settings that the program knows.
    /// </summary>
    public class DictItemManager
    {
        private static DictItemManager _instance;
        /// <summary>
        /// ToDictionary throws on a repeated DictId, so each id may be listed only once.
        /// </summary>
        private readonly Dictionary<short, DictItem> dicts = new List<DictItem>
        {
            new DictItem { DictId = 5001, Description = "设备编号", ReadOnly = true },
            new DictItem { DictId = 5002, Description = "WiFi名称" },
            new DictItem { DictId = 5003, Description = "服务器端口", Pattern = @"^\d+$" },
            new DictItem { DictId = 5004, Description = "报警开关", ValueDescription = new Dictionary<string, string> { { "开启", "1" }, { "关闭", "0" } } },
            new DictItem { DictId = 5006, Description = "设备时间", ReadOnly = true },
            new DictItem { DictId = 5016, Description = "存储数据条数", ReadOnly = true },
        }.ToDictionary(a => a.DictId);
        /// <summary>
        /// Built on the first call and then kept for the rest of the run.
        /// </summary>
        public static DictItemManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DictItemManager();
                return _instance;
            }
        }
        public short[] DictIds
        {
            get { return dicts.Keys.ToArray(); }
        }
        /// <summary>
        /// A fresh copy of the table's entry holding the value, since DictCtrl writes its screen
        /// value back into it.
        /// </summary>
        public DictItem CreateDict(short dictId, string dictValue)
        {
            // An id that is not in the table throws KeyNotFoundException here. ValueDescription is
            // shared with the table entry rather than copied. For example, CreateDict(5003,
            // "8080") gives an item with value 8080 and pattern ^\d+$.
            DictItem dict = dicts[dictId];
            return new DictItem
            {
                DictId = dict.DictId,
                DictValue = dictValue,
                Description = dict.Description,
                ReadOnly = dict.ReadOnly,
                ValueDescription = dict.ValueDescription,
                Pattern = dict.Pattern
            };
        }
    }
}
