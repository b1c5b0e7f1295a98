using UnityEngine;

/// <summary>
/// The map between bastions (5_map): a coin for each bastion along the way, the coin that moves to
/// the newly conquered one with its effect, and the menu with next and back.
/// </summary>
public static partial class Scenes
{
	static partial void Map()
	{
		Common();
		SUIRootMap root = Add<SUIRootMap>(Obj("SUIRootMap"));

		root.coinsRef = Item<SUICoins>(root.gameObject, "coins", 1280, 720);
		SUICoins coins = root.coinsRef;
		coins.rootRef = root;
		Add<AudioSource>(coins.gameObject).clip = new AudioClip("coin_move", 4f);
		coins.coins = new SUICoin[20];
		for (int i = 0; i < coins.coins.Length; i++)
		{
			coins.coins[i] = Coin(Obj("coin_" + i, coins.gameObject, new Vector3(i * 0.6f - 6f, (i % 5) * 0.5f, 0)));
			coins.coins[i].defaultType = i < coins.coins.Length - 1 ? SUICoin.CoinType.Samur : SUICoin.CoinType.Gate;
		}
		coins.coinPrefab = Coin(Host.Prefab("coin"));
		coins.effPrefab = Effect("coin_effect").transform;

		root.menuRef = Item<SUIMenuMap>(root.gameObject, "menu", 600, 200);
		SUIMenuMap menu = root.menuRef;
		menu.rootRef = root;
		menu.btnNext = Button(menu.gameObject, "btn_next");
		menu.btnBack = Button(menu.gameObject, "btn_back");
		menu.txtNext = Label(menu.btnNext.gameObject, "txt");
		menu.txtBack = Label(menu.btnBack.gameObject, "txt");
		Add<AudioSource>(menu.gameObject).clip = new AudioClip("menu_show", 1f);
		menu.audioClick = new AudioClip("click", 0.5f);

		// The share button, beside the menu.
		Button<SUIBtnFacebook>(root.gameObject, "btn_fb");
	}

	static SUICoin Coin(GameObject go)
	{
		Add<SpriteRenderer>(go);
		SUICoin coin = Add<SUICoin>(go);
		coin.coinSprites = Sprites(3);
		return coin;
	}
}
