/*
 * Order states are stored by number, so the member order fixes what saved orders mean.
 */
using System.ComponentModel;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 订单状态；按数字保存在本地订单中，界面显示Description
    /// </summary>
    public enum CCOrderStatus
    {
        [Description("未发送")]
        UnSend,
        [Description("发送成功")]
        SendSuccess,
        [Description("发送失败")]
        SendFail
    }
}
