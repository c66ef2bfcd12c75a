/*
 * Store entry for a boost that the player buys in a chosen quantity from 1 to 10 with wallet
 * coins. Each change of quantity and each purchase re-runs UpdateUI. UpdateUI asks the subclass's
 * CalcPrice for the cost, fires the affordable or unaffordable event, and refreshes the count and
 * price labels. BuyRequest fires the confirmation event only when the player can pay, and
 * SetBuyRequestPositiveButtonAction points the dialog's Yes button at Buy. Buy lets the subclass
 * write to the shared MenuDataTransfer, adds the quantity to Bought, resets the quantity and
 * charges the coins.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BoostStoreItem : MonoBehaviour
{
    private const int MAX = 10;
    private const int MIN = 1;

    public Text count;
    public Text price;

    [Space]
    public MenuDataTransfer dataTransfer;
    
    public UnityEngine.Events.UnityEvent onBuyRequest;
    public UnityEngine.Events.UnityEvent onBuy;
    
    [Space]
    public UnityEngine.Events.UnityEvent onEnoughMoney;
    
    [Space]
    public UnityEngine.Events.UnityEvent onNotEnoughMoney;
    
    protected int CurrentCount { get; private set; }
    /// <summary>
    /// Total units bought through this item so far; subclasses add it to CurrentCount, so the price
    /// keeps rising across purchases.
    /// </summary>
    protected int Bought { get; private set; }

    protected abstract int CalcPrice();

    protected virtual void Awake()
    {
        CurrentCount = 1;
        UpdateUI();
    }

    public void Increase()
    {
        CurrentCount = Mathf.Min(MAX, CurrentCount + 1);
        UpdateUI();
    }

    public void Decrease()
    {
        CurrentCount = Mathf.Max(MIN, CurrentCount - 1);
        UpdateUI();
    }

    void UpdateUI()
    {
        if (CalcPrice() > Wallet.Coins)
        {
            if (onNotEnoughMoney != null)
            {
                onNotEnoughMoney.Invoke();
            }
        }
        else if (onEnoughMoney != null)
        {
            onEnoughMoney.Invoke();
        }

        count.text = string.Empty + CurrentCount;
        price.text = TextUtils.Coins(CalcPrice());
    }

    public void Buy()
    {
        int price = CalcPrice();
        if (price <= Wallet.Coins)
        {
            if (onBuy != null)
            {
                onBuy.Invoke();
            }

            // Called before Bought and CurrentCount change, so the subclass still sees the
            // quantity of this purchase.
            SetDataForTransfer();

            Bought += CurrentCount;
            CurrentCount = 1;
            Wallet.AddCoins(-price);
            UpdateUI();
        }
        else
        {
            gameObject.LogError("Buy. Not enough coins!");
        }
    }

    protected abstract void SetDataForTransfer();

    public void BuyRequest()
    {
        int price = CalcPrice();
        if (price <= Wallet.Coins)
        {
            if (onBuyRequest != null)
            {
                onBuyRequest.Invoke();
            }
        }
        else
        {
            gameObject.LogError("BuyRequest. Not enough coins!");
        }
    }

    public void SetReceiveCountText(Text text)
    {
        text.text = string.Empty + CurrentCount;
    }

    public abstract void SetReceiveTitleText(Text text);

    public void SetBuyRequestPositiveButtonText(Text text)
    {
        text.text = string.Format("Yes ({0})", TextUtils.Coins(CalcPrice()));
    }

    public void SetBuyRequestNegativeButtonText(Text text)
    {
        text.text = "No";
    }

    public void SetBuyRequestPositiveButtonAction(AnalyticsButton button)
    {
        // Clears listeners added at runtime, so a shared dialog button calls only this item's Buy;
        // listeners set in the inspector are not removed.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(Buy);
    }
}
