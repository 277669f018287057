/*
 * Loads the PNG images embedded in the assembly under the POS.Properties. name prefix, returning a
 * new Bitmap on every property read.
 */
using System.Drawing;
using System.IO;

namespace POS.Properties
{
    /// <summary>
    /// 程序的图片资源：Properties 下的 PNG 文件，嵌入在程序集里
    /// </summary>
    public class Resources
    {
        /// <summary>按钮底图</summary>
        public static Image Btn1 { get { return GetImage("Btn1.png"); } }

        /// <summary>登录面板底图</summary>
        public static Image Login { get { return GetImage("Login.png"); } }

        /// <summary>登录窗口底图</summary>
        public static Image LoginB { get { return GetImage("LoginB.png"); } }

        private static Image GetImage(string sName)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("POS.Properties." + sName))
            using (Image img = Image.FromStream(stream))
            {
                // The image is copied because Image.FromStream needs its stream kept open. The
                // copy stays usable after the stream and source image are disposed here, and the
                // caller owns it.
                return new Bitmap(img);
            }
        }
    }
}
