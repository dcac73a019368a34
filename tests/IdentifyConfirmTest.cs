using UnityEngine;
using Xunit;

namespace Tests
{
    public class IdentifyConfirmTest
    {
        // The login's IdentifyTimeConfirm popup, made as LoginIdentify makes it, shows its notice; its
        // OK reports true to the popup's listener and hides it.
        [Fact]
        public void PopupOkReportsTrueAndHides()
        {
            Play.Start(0);
            GameObject objConfirm = Object.Instantiate(Resources.Load("Prefab/UI/IdentifyTimeConfirm", typeof(GameObject))) as GameObject;
            objConfirm.SetActive(true);
            IdentifyConfirmManager popup = objConfirm.GetComponent<IdentifyConfirmManager>();
            popup.UpdateLabel("当前离线登录已过期,请在线登录");
            bool? answer = null;
            popup.OnIdentifyConfirm += value => answer = value;
            popup.button_Ok.onClick.Invoke();

            Assert.Equal(true, answer);
            Assert.Equal("当前离线登录已过期,请在线登录", popup.label.text);
            Assert.True(Play.Until(() => !objConfirm.activeSelf, 2));
        }
    }
}
