/*
 * Each test loads room_shop with a chosen amount of saved gold and browses guns and hats with the
 * arrow buttons, buying or equipping them. It then reads prices, arrow and button visibility,
 * saved PlayerPrefs and the preview models. The last test follows the scene flow into a match and
 * back out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
	/// <summary>
	/// Open clears the prefs, so the gold is saved afterwards and the scene is loaded again for the
	/// shop to read it on start.
	/// </summary>
	static Shop_Player Shop(int gold = 0)
	{
		Open("room_shop");
		PlayerPrefs.SetInt("gold", gold);
		Engine.Load("room_shop");
		Engine.Frame();
		return Find<Shop_Player>();
	}

	[Fact]
	public void OpenShowsGoldOwnsItemZeroAndPreviewsWhatIsEquipped()
	{
		Shop_Player shop = Shop(70);
		Assert.Equal("70G", shop.txt_Gold.text);
		// The AND is 1 only when both values are odd, so item zero of each kind is owned from the
		// first open.
		Assert.Equal(1, PlayerPrefs.GetInt("gun0") & PlayerPrefs.GetInt("hat0"));
		Assert.Equal("Gun0", Model(shop.ShowGun));
		Assert.Equal("Hat0", Model(shop.ShowHat));
		Assert.False(shop.btnGunLeft.activeSelf || shop.btnHatLeft.activeSelf);
		PlayerPrefs.SetInt("gun_sel", 2);
		Engine.Load("room_shop");
		Engine.Frame();
		Assert.Equal("Gun2", Model(Find<Shop_Player>().gun));
		Assert.True(Find<Shop_Player>().btnGunLeft.activeSelf);
	}

	[Fact]
	public void BrowsingShowsTheItemAndOffersBuyOrSelectWithArrowsHiddenAtTheEnds()
	{
		Shop_Player shop = Shop(100);
		Do("click BtnGunRL 1");
		Assert.Equal("Gun1", Model(shop.gun));
		Assert.True(shop.btnGunLeft.activeSelf);
		Assert.Equal("100G", TextOf("btnGunBuy"));
		Assert.False(shop.btnSelectGun.activeSelf);
		Do("click BtnBuyGun", "click BtnGunRL 1");
		// Guns run from 0 to 2, so after buying gun 1 the next step reaches the last gun and hides
		// the right arrow.
		Assert.False(shop.btnGunRight.activeSelf);
		Do("click BtnGunRL -1");
		Assert.True(shop.btnSelectGun.activeSelf && shop.btnGunRight.activeSelf);
		Assert.False(shop.btnGunBuy.activeSelf);
		Do("click BtnGunRL -1");
		Assert.False(shop.btnSelectGun.activeSelf || shop.btnGunLeft.activeSelf);
		Do("click BtnHatRL 1", "click BtnHatRL 1");
		Assert.Equal("Hat2", Model(shop.hat));
		Assert.Equal("100G", TextOf("btnHatBuy"));
		Assert.False(shop.btnHatRight.activeSelf);
	}

	[Theory]
	[InlineData(150, 1, 50)]
	[InlineData(100, 1, 0)]
	[InlineData(99, 0, 99)]
	public void BuyingTakesThePriceOnlyWhenTheGoldIsEnough(int gold, int owned, int left)
	{
		Shop(gold);
		Do("click BtnGunRL 1", "click BtnBuyGun");
		Assert.Equal(owned, PlayerPrefs.GetInt("gun1"));
		Assert.Equal(left, PlayerPrefs.GetInt("gold"));
		Assert.Equal(left + "G", TextOf("txt_Gold"));
	}

	[Fact]
	public void BuyingAHat()
	{
		Shop(60);
		Do("click BtnHatRL 1", "click BtnBuyHat");
		// Hat 1 costs 50, so 60 gold leaves 10.
		Assert.Equal(1, PlayerPrefs.GetInt("hat1"));
		Assert.Equal(10, PlayerPrefs.GetInt("gold"));
	}

	[Fact]
	public void EquippingSavesTheItemAndRebuildsThePreviews()
	{
		Shop_Player shop = Shop(300);
		Do("click BtnGunRL 1", "click BtnGunRL 1", "click BtnBuyGun", "click SelectGun", "click BtnHatRL 1", "click BtnBuyHat", "click SelectHat");
		Assert.Equal(2, PlayerPrefs.GetInt("gun_sel"));
		Assert.Equal(1, PlayerPrefs.GetInt("hat_sel"));
		Assert.Equal("Gun2", Model(shop.ShowGun));
		Assert.Equal("Hat1", Model(shop.ShowHat));
		// After rebuilding, the preview holder keeps one model, so the old model is removed rather
		// than added to.
		Assert.Equal(1, shop.ShowGun.transform.GetChildCount());
		Assert.False(shop.btnSelectGun.activeSelf);
	}

	[Fact]
	public void ThePreviewCameraRendersIntoTheImage()
	{
		Shop();
		UIImg img = Find<UIImg>();
		var texture = (RenderTexture)Find<RawImage>().texture;
		Assert.Same(img.Camera.targetTexture, texture);
		Assert.Equal(256, texture.width);
		Assert.Equal(256, texture.height);
	}

	[Fact]
	public void StartGoesToTheMatchExitComesBackAndBackDisconnects()
	{
		Shop();
		Do("click BtnStartMap", "wait 0.2");
		Assert.Equal("room_game", Engine.scene);
		Do("click BtnExit", "wait 0.1");
		Assert.Equal("room_shop", Engine.scene);
		Assert.False(PhotonNetwork.inRoom);
		// Entering a second time after Exit still spawns the local player.
		Do("click BtnStartMap", "wait 0.2");
		Assert.NotNull(Local);
		Do("click BtnExit", "wait 0.1", "click Btn_Back");
		Assert.Equal("room_name", Engine.scene);
		Assert.False(PhotonNetwork.connected);
	}
}
