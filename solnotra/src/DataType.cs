/*
 * Field holders built from server JSON text. Each constructor parses the whole message and then
 * copies named properties one by one as strings through Func.JsonValue. PersonInfo reads the outer
 * state and info and takes the user fields from the params section. MemberInfo takes its fields
 * from the first entry of result. The parameterless PersonInfo constructor leaves every field an
 * empty string.
 */
using Newtonsoft.Json.Linq;

namespace solnotra.DataType
{
    /// <summary>
    /// 登录应答：外层 {state, info, params}，登录者的字段在 params 中
    /// </summary>
    public class PersonInfo
    {
        public string state = "";
        public string info = "";
        public string memId = "";
        public string token = "";
        public string phone = "";
        public string name = "";
        public string img = "";
        public string ppId = "";
        public string password = "";

        public PersonInfo()
        {
        }

        public PersonInfo(string message) : this(message, false)
        {
        }

        /// <summary>
        /// withpassword：扫码登录时密码不由用户输入，取应答中的 password
        /// </summary>
        public PersonInfo(string message, bool withpassword)
        {
            // JObject.Parse throws on text that is not a JSON object, so a malformed reply makes
            // the constructor fail instead of producing empty fields.
            JObject o = JObject.Parse(message);
            state = Func.JsonValue(o, "state");
            info = Func.JsonValue(o, "info");
            JToken p = Func.JsonParams(o);
            memId = Func.JsonValue(p, "memId");
            token = Func.JsonValue(p, "token");
            phone = Func.JsonValue(p, "phone");
            name = Func.JsonValue(p, "name");
            img = Func.JsonValue(p, "img");
            ppId = Func.JsonValue(p, "ppId");
            // Without withpassword the password stays empty. The one-argument constructor always
            // takes this path.
            if (withpassword)
            {
                password = Func.JsonValue(p, "password");
            }
        }
    }

    /// <summary>
    /// 成员资料：getMemberByKey 的应答 {error, result: [成员]}；p 为企业号，s 为是否显示手机，sp 为特别关注
    /// </summary>
    public class MemberInfo
    {
        public string memId = "";
        public string name = "";
        public string note = "";
        public string avatar = "";
        public string phone = "";
        public string sex = "";
        public string email = "";
        public string addr = "";
        public string isFriend = "";
        public string p = "";
        public string s = "";
        public string sp = "";
        public string pname = "";

        public MemberInfo(string message)
        {
            JObject o = JObject.Parse(message);
            // The as cast yields null when result is missing or is not an array.
            JArray result = o["result"] as JArray;
            // Only the first member in result is used, and later ones are ignored. With an empty
            // or missing array, the fields are read from the params section instead.
            JToken m = result != null && result.Count > 0 ? result[0] : Func.JsonParams(o);
            memId = Func.JsonValue(m, "memId");
            name = Func.JsonValue(m, "name");
            note = Func.JsonValue(m, "note");
            avatar = Func.JsonValue(m, "avatar");
            phone = Func.JsonValue(m, "phone");
            sex = Func.JsonValue(m, "sex");
            email = Func.JsonValue(m, "email");
            addr = Func.JsonValue(m, "addr");
            isFriend = Func.JsonValue(m, "isFriend");
            p = Func.JsonValue(m, "p");
            s = Func.JsonValue(m, "s");
            sp = Func.JsonValue(m, "sp");
            pname = Func.JsonValue(m, "pname");
        }
    }
}
