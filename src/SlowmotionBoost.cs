/*
 * Slow-motion boost priced at 200 coins, doubled for each unit already bought and for each extra
 * unit in the current quantity.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowmotionBoost : BoostStoreItem
{
    private const int FIRST_PRICE = 200;

    protected override int CalcPrice()
    {
        int price = FIRST_PRICE;
        // With Bought 1 and quantity 2 the loop doubles twice, giving 800.
        for (int i = 0; i < Bought + CurrentCount - 1; i++)
        {
            price *= 2;
        }
        return price;
    }

    protected override void SetDataForTransfer()
    {
        dataTransfer.SlowmotionCount = Bought + CurrentCount + 1;
    }

	public override void SetReceiveTitleText(Text text)
	{
		text.text = "Slowmotion receveid!";
	}
}
