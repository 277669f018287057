// 代替 USB 软件加密锁(SoftKeyPWD)的读写类。本机没有加密锁：FindPort 总是找不到锁，
// 读锁的调用都返回"找不到加密锁"，从不给出锁号或注册串。
namespace POS
{
    public class SoftKeyPWD
    {
        /// <summary>找不到加密锁时的返回值</summary>
        public const int NotFound = -92;

        /// <summary>从第 start 把锁起查找加密锁，找到时返回 0 并给出锁的路径</summary>
        public int FindPort(int start, ref string keyPath)
        {
            keyPath = "";
            return NotFound;
        }

        /// <summary>读取锁号：没有锁，锁号为 0</summary>
        public void GetID(ref int id_1, ref int id_2, string keyPath)
        {
            id_1 = 0;
            id_2 = 0;
        }

        /// <summary>从锁的 address 处读取 len 个字符，成功时返回 0</summary>
        public int YReadString(ref string outString, int address, short len, string hKey, string lKey, string keyPath)
        {
            outString = "";
            return NotFound;
        }
    }
}
