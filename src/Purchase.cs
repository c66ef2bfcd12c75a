/*
 * Buys a fixed coin pack through the in-app purchase client and credits the coins to Wallet on
 * success. The product id sent to the store is the enum member's name, and the coin amount comes
 * from the table in GetCoins. Buy subscribes to purchase results before starting the purchase. The
 * handler ignores results for other products and unsubscribes once its own result arrives.
 */
using UnityEngine;
using System.ComponentModel;

public class Purchase : MonoBehaviour
{
    public enum Item
    {
        [Description("Coins Small Pack")]
        coins_small_pack,
        [Description("Coins Normal Pack")]
        coins_normal_pack,
        [Description("Coins Medium Pack")]
        coins_medium_pack,
        [Description("Coins Large Pack")]
        coins_large_pack,
        [Description("Coins Extra Large Pack")]
        coins_extra_large_pack,
    }

    public UnityEngine.Events.UnityEvent onSuccess;
    public UnityEngine.Events.UnityEvent onFailed;

    public Item item;

    public UnityEngine.UI.Text coins;
    
    public void Buy()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(GetStringItem());
    }

    void Start()
    {
        coins.text = TextUtils.Coins(GetCoins());
    }

    private string GetStringItem()
    {
        // Format G gives the member name, for example coins_small_pack, so the enum names double
        // as store product ids. The Description attributes are not read here.
        return item.ToString("G");
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        if (GetStringItem().Equals(result.product.id))
        {
            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
            if (result.isSuccess)
            {
                gameObject.Log("Product " + result.product.id + " purchase Success");
                Wallet.AddCoins(GetCoins());
                if (onSuccess != null)
                    onSuccess.Invoke();
            }
            else
            {
                gameObject.Log("Product " + result.product.id + " purchase Failed");
                if (onFailed != null)
                    onFailed.Invoke();
            }
        }
    }

    public void SetReceivedText(UnityEngine.UI.Text text)
    {
        text.text = string.Format("{0} coins received", TextUtils.Coins(GetCoins()));
    }

    public int GetCoins()
    {
        if (item == Purchase.Item.coins_small_pack)
            return 8000;
        if (item == Purchase.Item.coins_normal_pack)
            return 20000;
        if (item == Purchase.Item.coins_medium_pack)
            return 40000;
        if (item == Purchase.Item.coins_large_pack)
            return 80000;
        if (item == Purchase.Item.coins_extra_large_pack)
            return 200000;
        // For example, coins_medium_pack gives 40000; any item without a case yields -1.
        return -1;
    }
}
