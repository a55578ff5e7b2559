/*
 * Holds the login reply: code 1 means success, token carries the credential, msg the server
 * message.
 */
namespace 华融校对Api
{
    public class TOKEN_Result
    {
        public int code
        {
            get;
            set;
        }

        public string token
        {
            get;
            set;
        }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string msg
        {
            get;
            set;
        }
    }

}
