using System.Windows.Forms;
using DesktopiCalendar.Core;

namespace DesktopiCalendar
{
    /// <summary>
    /// 登录：保存访问令牌和用户信息
    /// </summary>
    public class LoginWindow : Form
    {
        public static RestClient.AccessToken AccessToken;
        public static RestClient.MeInfo MeInfo;
    }
}
