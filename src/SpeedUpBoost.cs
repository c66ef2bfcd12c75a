/*
 * Speed-up boost with the same doubling price as slow motion; it writes its count to SpeedUpCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpBoost : BoostStoreItem
{
    private const int FIRST_PRICE = 200;

    protected override int CalcPrice()
    {
        int price = FIRST_PRICE;
        // From 24 doublings on, 200 times the power of two no longer fits in an int and wraps.
        for (int i = 0; i < Bought + CurrentCount - 1; i++)
        {
            price *= 2;
        }
        return price;
    }

    protected override void SetDataForTransfer()
    {
        dataTransfer.SpeedUpCount = Bought + CurrentCount + 1;
    }

	public override void SetReceiveTitleText(Text text)
	{
		text.text = "Speed-up receveid!";
	}
}
