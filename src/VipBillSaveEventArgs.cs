/*
 * Event data that carries only a text description in Desc.
 */
using System;

namespace POS
{
    /// <summary>
    /// 挂单保存事件参数
    /// </summary>
    public class VipBillSaveEventArgs : EventArgs
    {
        public string Desc;
    }
}
