/*
 * Turns a proofreading reply into objects: the outer JSON holds code, msg and data, and data is
 * itself a JSON array in string form whose elements each describe one finding. Each element
 * becomes a Datum with source text, suggested replacement, start and end positions and error type.
 * Datum adds a selection flag that notifies the UI, ordering by two numbers parsed from a bookmark
 * name, and identity by a per-instance Guid.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace 华融校对Api
{
    public class Result
    {
        public Result(string content, Send send)
        {
            CreateTime = DateTime.Now;
            Content = content;
            // data arrives as a string, so it is parsed a second time below with JArray.Parse.
            var obj = JsonConvert.DeserializeObject<Result_root_object>(Content);
            this.Code = obj.code;
            this.Message = obj.msg;
            this.JArray = JArray.Parse(obj.data);
            this.Send = send;
            // An empty array leaves Data null rather than empty, so readers must check for null.
            if(this.JArray.Count > 0 )
            {
                var len = this.JArray.Count;
                this.Data = new Datum[len];
                for (int i = 0; i < len; i++)
                {
                    // Each element must itself be an array of at least five items in the order the
                    // Datum constructor reads.
                    this.Data[i] = new Datum(this.JArray[i] as JArray); 
                }
            }
        }
        public Send Send
        {
            get;
            set;
        }
        public string Content
        {
            get;
            set;
        }

        public JArray JArray
        {
            get ;
            set;
        }

        /// <summary>
        /// 返回状态码，1成功，-2用户未认证，3无权限，4异常
        /// </summary>
        public int Code
        {
            get;
            set;
        }

        /// <summary>
        /// 返回信息
        /// </summary>
        public Datum[] Data
        {
            get;
            set;
        }

        public DateTime CreateTime
        {
            get;
            set;
        }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
    public class Result_root_object
    {
        public int code { get; set; }
        public string data { get; set; }
        public string msg { get; set; }
    }
    public class Datum: INotifyPropertyChanged, IComparable<Datum>
    {
        public Guid Id
        {
            get;
            set;
        }

        public JArray JArray
        {
            get;set;
        }

        /// <summary>
        /// Positions 0 to 4 are source text, replacement, start, end and error type; Regex.Unescape
        /// turns escape sequences such as \n into real characters.
        /// </summary>
        public Datum( JArray Jarray)
        {
            this.Id = Guid.NewGuid();
            this.JArray = Jarray;
            this.sourceText = Regex.Unescape(JArray[0].Value<string>());
            this.replaceText = Regex.Unescape(JArray[1].Value<string>());
            this.start = JArray[2].Value<int>();
            this.end = JArray[3].Value<int>();
            this.errorType = JArray[4].Value<int>();
            // Fixed at 4, so alertTypeName picks between the check and replace labels unless
            // alertType is set later.
            this.alertType = 4;
        }
        public int alertType { get; set; }
        public string alertTypeName {
            get {
                // 1 or 2 gives the add label, 3 delete, 4 check when replaceText is blank and
                // replace otherwise, any other value a generic label.
                if (alertType == 1 || alertType == 2)
                {
                    return "建议添加";
                }
                else if (alertType == 3)
                {
                    return "建议删除";
                }
                else if (alertType == 4)
                {
                    if(string.IsNullOrWhiteSpace(replaceText))
                    {
                        return "建议检查";
                    }
                    else
                    {
                        return "建议替换";
                    }
                }
                else
                {
                    return "建议操作";
                }
            } 
        }
        public string replaceText { get; set; }
        public string sourceText { get; set; }
        public int start { get; set; }
        public int end { get; set; }
        public int errorType { get; set; }
        [JsonIgnore]
        public ErrorTypeEnum ErrorType
        {
            get
            {
                // Plain cast: server values outside 0 to 3 give an enum value with no named
                // member.
                return (ErrorTypeEnum)errorType;
            }
        }

        bool _IsSelect = false;
        /// <summary>
        /// 界面筛选列表展示的用的属性
        /// </summary>
        public bool IsSelect { 
            get 
            {
                return _IsSelect;
            }
            set 
            {
                _IsSelect = value;
                // Raised on every set, even when the value is unchanged.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelect)));
            } 
        }

        /// <summary>
        /// 智能校对的书签名
        /// </summary>
        public string Bookmarksave { get; set; }

        /// <summary>
        /// 段落序号
        /// </summary>
        public int Paragraphs_No_save { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 书签段落范围记录数组
        /// </summary>
        int[] _Bookmarksave_sortNum;

        /// <summary>
        /// 书签段落范围记录数组，[0]开始，[1]结束
        /// </summary>
        public int[] Bookmarksave_sortNum
        {
            get
            {
                if (!string.IsNullOrEmpty(Bookmarksave))
                {
                    if (_Bookmarksave_sortNum == null)
                    {
                        // Skips the first four characters and splits the rest on 's': a
                        // four-character prefix followed by 12s34 yields [12, 34]; int.Parse
                        // throws if a piece is not a number.
                        _Bookmarksave_sortNum = Array.ConvertAll(Bookmarksave.Substring(4).Split('s'), int.Parse);
                        // The parse runs once and is cached even without two entries; such a cache
                        // makes each later read return a fresh [0, 0], and later changes to
                        // Bookmarksave are not parsed again.
                        if (_Bookmarksave_sortNum.Length == 2)
                        {
                            return _Bookmarksave_sortNum;
                        }
                    }
                    else if (_Bookmarksave_sortNum.Length == 2)
                    {
                        return _Bookmarksave_sortNum;
                    }
                }
                // An empty bookmark or wrong part count gives [0, 0], so such items sort before
                // positive ranges.
                return new int[2];
            }
        }

        public int CompareTo(Datum other)
        {
            // Orders by range start, then end: [3, 5] sorts before [3, 9], which sorts before [4,
            // 1].
            var v1 = this.Bookmarksave_sortNum[0].CompareTo(other.Bookmarksave_sortNum[0]);
            if (v1 == 0)
            {
                return this.Bookmarksave_sortNum[1].CompareTo(other.Bookmarksave_sortNum[1]);
            }
            else
            {
                return v1;
            }
        }
        public override bool Equals(object obj)
        {
            if (obj is Datum)
            {
                // Equality uses only Id, so two Datum built from the same reply element are not
                // equal.
                if (this.Id == (obj as Datum).Id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
