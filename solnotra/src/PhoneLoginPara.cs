/*
 * Holds a phone number, password and device token as public string fields set by the constructor.
 */
namespace solnotra
{
    /// <summary>
    /// 网站的登陆参数，传递的都是String，所以是明文密码
    /// </summary>
    public class PhoneLoginPara
    {

        public string phone = "";
        public string pwd = "";
        /// <summary>
        /// The constructor always replaces this default.
        /// </summary>
        public string deviceToken = "123123";



        public PhoneLoginPara(string phone1,string pwd1, string deviceToken1)
        {
            this.phone = phone1;
            this.pwd = pwd1;
            this.deviceToken = deviceToken1;
        }

    }
}
