/*
 * Sells ability charges for coins in small, medium and large bundles. Each Buy method checks the
 * coin balance and maps its one-based hero and slot onto AbilityItem.heroSpells. It then adds the
 * bundle count to the matching TheIndestructible counter and subtracts the price.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChargesShop : MonoBehaviour {

	public int heroIndex;
	public int abilitySlot;
	public int smallCost;
	public int mediumCost;
	public int largeCost;
	public int smallCount;
	public int mediumCount;
	public int largeCount;


	static Dictionary<string,int> db;
	
	public void BuySmall()
	{
		// A heroIndex of 0 is treated as hero 1, so the zero-based row below is never -1.
		if(heroIndex == 0)
			heroIndex = 1;

		if(TheIndestructible.coins >= smallCost)
		{
			// Charges are added before the coins are deducted. Both steps happen only when the
			// balance covers the cost, so an exact balance buys the bundle and leaves 0.
			AddCharges(heroIndex-1,abilitySlot-1,smallCount);
			TheIndestructible.coins-=smallCost;
		}
	}

	public void BuyMedium()
	{
		if(heroIndex == 0)
			heroIndex = 1;

		if(TheIndestructible.coins >= mediumCost)
		{
			AddCharges(heroIndex-1,abilitySlot-1,mediumCount);
			TheIndestructible.coins-=mediumCost;
		}
	}

	public void BuyLarge()
	{
		if(heroIndex == 0)
			heroIndex = 1;

		if(TheIndestructible.coins >= largeCost)
		{
			AddCharges(heroIndex-1,abilitySlot-1,largeCount);
			TheIndestructible.coins-=largeCost;
		}
	}

	/// <summary>
	/// h and s are zero-based. For example, h=3 and s=0 gives "rocket1", which adds c to
	/// TheIndestructible.rocket1. An index outside the 6x2 table, such as abilitySlot 0, throws
	/// IndexOutOfRangeException.
	/// </summary>
	void AddCharges(int h,int s,int c)
	{
		switch(AbilityItem.heroSpells[h,s])
		{
		
		case "rainbow1":
			TheIndestructible.rainbow1+=c;
			break;
		case "rainbow2":
			TheIndestructible.rainbow2+=c;
			break;
		case "bomb1":
			TheIndestructible.bomb1+=c;
			break;
		case "bomb2":
			TheIndestructible.bomb2+=c;
			break;
		case "laser1":
			TheIndestructible.laser1+=c;
			break;
		case "laser2":
			TheIndestructible.laser2+=c;
			break;
		case "rocket1":
			TheIndestructible.rocket1+=c;
			break;
		case "rocket2":
			TheIndestructible.rocket2+=c;
			break;
		case "gas1":
			TheIndestructible.gas1+=c;
			break;
		case "gas2":
			TheIndestructible.gas2+=c;
			break;
		case "trumpet1":
			TheIndestructible.trumpet1+=c;
			break;
		case "trumpet2":
			TheIndestructible.trumpet2+=c;
			break;

			
			
		}
	}
	

}
