/*
 * Checks the weapon shop: default prefs for ammo bars and clip size, upgrade blips and prices, gun
 * locks, coin totals shown in the menu or the game, the ads switch and the rotating ad panel.
 * Helpers build a clip size controller with four blips and prices, and gun entries with hidden
 * lock objects. Prefs are set before Scene.Play, and start-up code fills in any missing keys.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon shop's screens, coins and ads.
public class ShopTests
{
	public ShopTests () { Scene.New (); }

	static clip_size_controller Clip ()
	{
		clip_size_controller clip = Scene.Add<clip_size_controller> ();
		clip.blips = new[] { Scene.Hidden ("blip0"), Scene.Hidden ("blip1"), Scene.Hidden ("blip2"), Scene.Hidden ("blip3") };
		// Prices are by level; the shown price is for the next level, so level 1 shows 200.
		clip.upgrade_prices = new[] { 0, 100, 200, 300 };
		clip.upgrade_btn = Scene.Hidden ("upgrade");
		clip.upgrade_price_text = Scene.Make ("price").AddComponent<Text> ();
		return clip;
	}

	static guns Gun (int number)
	{
		guns gun = Scene.Add<guns> ();
		gun.this_weapon_no = number;
		gun.locked_obj = Scene.Hidden ("locked");
		gun.unlocked_obj = Scene.Hidden ("unlocked");
		return gun;
	}

	[Fact]
	public void Shop_screens_default_their_prefs_and_show_the_levels_and_locks ()
	{
		bar_fill bar = Scene.Add<bar_fill> ();
		bar.inventory_name = "ammo";
		bar.weapon_number = 2;
		bar.bar_image = Scene.Make ("bar").AddComponent<Image> ();
		clip_size_controller clip = Clip ();
		guns first = Gun (1), second = Gun (2);
		// Even with weapon 1 marked 0 here, gun 1 is shown unlocked while gun 2 is locked.
		PlayerPrefs.SetInt ("weapons_unlocked_1", 0);
		Scene.Play ();
		// A missing ammo key defaults to 1, which fills the bar to 0.2.
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon_2_ammo"));
		Assert.Equal (0.2f, bar.bar_image.fillAmount, 4);
		Assert.Equal (1, game_data.Instance.ist_clip_size);
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon_1_clipsize"));
		// Blips up to the current clip size are shown: size 1 shows blip 1 but not blip 2.
		Assert.True (clip.blips[1].activeSelf);
		Assert.False (clip.blips[2].activeSelf);
		Assert.True (clip.upgrade_btn.activeSelf);
		Assert.Equal ("200", clip.upgrade_price_text.text);
		Assert.True (first.unlocked_obj.activeSelf);
		Assert.False (first.locked_obj.activeSelf);
		Assert.True (second.locked_obj.activeSelf);
		Assert.False (second.unlocked_obj.activeSelf);
	}

	[Fact]
	public void A_clip_size_at_its_final_value_hides_the_upgrade ()
	{
		// Size 3 is the last index of the four blips, so no upgrade is offered and the price text
		// is empty.
		PlayerPrefs.SetInt ("weapon_1_clipsize", 3);
		clip_size_controller clip = Clip ();
		Scene.Play ();
		Assert.True (clip.blips[3].activeSelf);
		Assert.False (clip.upgrade_btn.activeSelf);
		Assert.Equal ("", clip.upgrade_price_text.text);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	public void Coins_are_added_and_the_menu_or_the_game_shows_them (int level)
	{
		// 200 coins plus 50 from the purchase gives 250.
		PlayerPrefs.SetInt ("total_coins", 200);
		Scene.MakeGui ();
		GameObject cam = Scene.Make ("camera", default, null, "MainCamera");
		cam.AddComponent<Camera> ();
		main_menu menu = cam.AddComponent<main_menu> ();
		menu.coins_text = Scene.Make ("coins").AddComponent<Text> ();
		purchase_succeeded purchase = Scene.Add<purchase_succeeded> ();
		// Level 0 is the menu, where the menu text shows the coins; in level 1 the game GUI's text
		// does, and the other text stays unset.
		Scene.Play (level);
		// A missing ads key defaults to 0, so ads stay on.
		Assert.Equal (0, PlayerPrefs.GetInt ("ads_bought"));
		Assert.True (purchase_succeeded.should_show_ads);
		purchase.set_coins_value (50);
		Assert.Equal (250, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal (level == 0 ? "250" : null, menu.coins_text.text);
		Assert.Equal (level == 1 ? "250" : null, Scene.Gui.coins_text.text);
	}

	[Fact]
	public void Bought_ads_stay_off ()
	{
		PlayerPrefs.SetInt ("ads_bought", 1);
		Scene.Add<purchase_succeeded> ();
		Scene.Play ();
		Assert.False (purchase_succeeded.should_show_ads);
	}

	[Fact]
	public void The_ad_panel_shows_one_random_panel_every_five_seconds_until_disabled ()
	{
		custom_ad_panel ads = Scene.Add<custom_ad_panel> ();
		ads.panels = new[] { Scene.Hidden ("a"), Scene.Hidden ("b"), Scene.Hidden ("c") };
		Scene.Play ();
		// One panel is shown at start, and again after the panels are turned off and 250 frames
		// pass.
		Assert.Single (ads.panels, p => p.activeSelf);
		ads.off_all_panels ();
		Scene.Run (250);
		Assert.Single (ads.panels, p => p.activeSelf);
		// Disabled, the component shows no panel even after 300 frames.
		ads.enabled = false;
		ads.off_all_panels ();
		Scene.Run (300);
		Assert.DoesNotContain (ads.panels, p => p.activeSelf);
		// open_link prints a link built from the id it is given.
		Assert.Contains ("https://play.google.com/store/apps/details?id=com.example.game", Scene.Printed (() => ads.open_link ("com.example.game")));
	}
}
