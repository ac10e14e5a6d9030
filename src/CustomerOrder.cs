/*
 * Builds a random order of one to four items from the catalog when constructed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CustomerOrder {
	public CustomerOrderItem[] OrderItems;
	private Catalog Catalog;

	public CustomerOrder (Catalog Catalog) {
		this.Catalog = Catalog;
		int Amount = AmountOfItems();
		OrderItems = new CustomerOrderItem[Amount];
		for (int i = 0; i < Amount; ++i) {
			OrderItems[i] = GenerateItem(i);
		}
	}

	private int AmountOfItems () {
		int Amount = 1;
		// Each further item needs one more passing Chance call, and each call is only made after
		// the earlier ones pass.
		if (Dranetra.vTools.Chance(50)) {
			Amount++;
			if (Dranetra.vTools.Chance(25)) {
				Amount++;
				if (Dranetra.vTools.Chance(25)) {
					Amount++;
				}
			}
		}
		return Amount;
	}

	private CustomerOrderItem GenerateItem (int Index) {
		//Drink
		if (Index == 0 && Dranetra.vTools.Chance(60)) {
			return new CustomerOrderItem (ItemEnum.Cup, RandomLiquid());
		}
		return new CustomerOrderItem (RandomItem(), LiquidEnum.Empty);
	}

	private LiquidEnum RandomLiquid () {
		// Range excludes the maximum, so this picks underlying values from 1 to one less than the
		// count, skipping value 0.
		return (LiquidEnum)(UnityEngine.Random.Range(1, Enum.GetValues(typeof(LiquidEnum)).Length));
	}

	private ItemEnum RandomItem () {
		ItemEnum Item = ItemEnum.Empty;
		// Rerolls until it finds a customer item that is neither Empty nor Cup; at least one such
		// item must exist for the loop to end.
		while ((Item == ItemEnum.Empty || Item == ItemEnum.Cup)) {
			Item = (ItemEnum)(UnityEngine.Random.Range(1, Enum.GetValues(typeof(ItemEnum)).Length));
			if (!Catalog.IsCustomerItem(Item)) {
				Item = ItemEnum.Empty;
			}
		}
		return Item;
	}
}

[Serializable]
public class CustomerOrderItem {
	public ItemEnum Name;
	public LiquidEnum Liquid;
	public bool IsDrink;

	public CustomerOrderItem (ItemEnum Item, LiquidEnum Liquid = LiquidEnum.Empty) {
		this.Name = Item;
		this.Liquid = Liquid;
		if (Item == ItemEnum.Cup) {
			IsDrink = true;
		}
	}
}
