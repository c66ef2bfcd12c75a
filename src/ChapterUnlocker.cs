/*
 * Unlocks a chapter once for a fixed coin price and keeps the locked state in PlayerPrefs under
 * KEY. UnlockRequest reports whether the player can pay and then asks for confirmation. The
 * confirm button is pointed at Unlock, which charges the price, stores the unlocked state and
 * fires onUnlock. On Start, a chapter that is already unlocked fires onLoadUnlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterUnlocker : MonoBehaviour
{
    public string KEY;
    public int price;

    public UnityEngine.Events.UnityEvent onUnlockRequest;
    public UnityEngine.Events.UnityEvent onLoadUnlocked;
    public UnityEngine.Events.UnityEvent onUnlock;

    public UnityEngine.Events.UnityEvent onEnoughCoins;
    public UnityEngine.Events.UnityEvent onNotEnoughCoins;

    void Start()
    {
        if (!IsLocked() && onLoadUnlocked != null)
        {
            onLoadUnlocked.Invoke();
        }
    }

    public void UnlockRequest()
    {
        // One of the two coin events fires, then onUnlockRequest fires whether or not the player
        // can pay.
        bool enough = Wallet.Coins >= price;
        if (!enough && onNotEnoughCoins != null)
        {
            onNotEnoughCoins.Invoke();
        }

        if (enough && onEnoughCoins != null)
        {
            onEnoughCoins.Invoke();
        }

        if (onUnlockRequest != null)
        {
            onUnlockRequest.Invoke();
        }
    }

    void Refresh()
    {
        if (!IsLocked() && onUnlock != null)
        {
            onUnlock.Invoke();
        }
    }

    public void SetConfirmNegativeButtonText(Text text)
    {
        text.text = "No";
    }

    public void SetConfirmPositiveButtonText(Text text)
    {
        text.text = string.Format("Yes ({0})", TextUtils.Coins(price));
    }

    public void SetReceivedText(Text text)
    {
        text.text = "Chapter unlocked!";
    }

    public void SetBuyRequestPositiveButtonAction(AnalyticsButton button)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(Unlock);
    }

    void Unlock()
    {
        Wallet.AddCoins(-price);
        SetLocked(false);
        
        if (onUnlock != null)
        {
            onUnlock.Invoke();
        }
    }

    bool IsLocked()
    {
        // A missing key reads as 1, so every chapter starts locked until Unlock stores 0.
        return PlayerPrefs.GetInt(KEY, 1) == 1;
    }

    void SetLocked(bool value)
    {
        PlayerPrefs.SetInt(KEY, value ? 1 : 0);
    }
}
