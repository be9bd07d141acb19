/*
 * Shows one localized string in the TextMesh on the same GameObject. The string is picked by the
 * enum field and read from the Lang singleton. The lookup runs in Awake when the object first
 * loads, again each time it is enabled, and whenever UIController calls UpdateUI while it is
 * registered, so the shown text is re-read from Lang at each of those points. Registration starts
 * in OnEnable and ends in OnDisable, so only enabled instances get refreshed. An enum value with
 * no matching case throws instead of keeping the old text.
 */
using UnityEngine;
using System;

/// <summary>
/// Unity adds a TextMesh when this component is added, so the GetComponent call in Awake is
/// expected to find one; without it every case would fail on the null reference at assignment.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class GetLocalizedString : MonoBehaviour, IUIUpdatable
{
	/// <summary>
	/// Chooses which Lang field is displayed, set per object. Changing it at runtime shows nothing
	/// new until Awake runs again through OnEnable or UpdateUI.
	/// </summary>
	public LocalizedString text;
	
	/// <summary>
	/// Unity runs Awake only once per component, so calling it here re-reads the string each time
	/// the object is re-enabled. On first activation the lookup therefore runs twice, once from
	/// Unity and once here; it only assigns text, so the second run gives the same result.
	/// </summary>
	void OnEnable()
	{
		Awake();
		// Registering after the refresh means the object is already current before any later
		// UpdateUI arrives.
		UIController.RegisterUpdatable(this);
	}
	
	void OnDisable()
	{
		// Pairs with the registration in OnEnable so each enable and disable cycle adds and
		// removes this object once. Unity also calls OnDisable before destroying an enabled
		// object, so destroyed labels are taken out of the set too.
		UIController.UnregisterUpdatable(this);
	}
	
	/// <summary>
	/// UIController calls this, and it hands off to Awake so there is one place that maps the enum
	/// to text.
	/// </summary>
	public void UpdateUI()
	{
		Awake();
	}

	/// <summary>
	/// Every case reads Lang.instance at call time, so that singleton must exist before any of
	/// these objects wakes or is enabled. If it is null, the member access throws before any text
	/// is set.
	/// </summary>
	void Awake ()
	{
		// The TextMesh is fetched on every call rather than cached in a field, which costs one
		// GetComponent per refresh.
		TextMesh t = GetComponent<TextMesh>();

		// Almost every case copies one Lang field unchanged. Because enum values are distinct, the
		// order of cases does not matter, and a new entry needs only its own case.
		switch(text)
		{
		case LocalizedString.OK:
			// Each case assigns one string and breaks. If Lang.instance is later swapped or its
			// fields are rewritten, the next UpdateUI picks up the new value.
			t.text = Lang.instance.ok;
			break;
		case LocalizedString.Yes:
			t.text = Lang.instance.yes;
			break;
		case LocalizedString.No:
			t.text = Lang.instance.no;
			break;
		case LocalizedString.PlayButtonText:
			t.text = Lang.instance.play_button_text;
			break;
		case LocalizedString.ShopButtonText:
			t.text = Lang.instance.shop_button_text;
			break;
		case LocalizedString.EquipmentButtonText:
			t.text = Lang.instance.equipment_button_text;
			break;
		case LocalizedString.FreeGoldButtonText:
			t.text = Lang.instance.free_gold_button_text;
			break;
		case LocalizedString.BruceNameText:
			t.text = Lang.instance.bruce_name_text;
			break;
		case LocalizedString.BackButtonText:
			t.text = Lang.instance.back_button_text;
			break;
		case LocalizedString.SelectGameModeHeader:
			t.text = Lang.instance.select_game_mode_header;
			break;
		case LocalizedString.StoryModeHeader:
			t.text = Lang.instance.story_mode_header;
			break;
		case LocalizedString.StoryModeSubHeader:
			t.text = Lang.instance.story_mode_sub_header;
			break;
		case LocalizedString.SurvivalModeHeader:
			t.text = Lang.instance.survival_mode_header;
			break;
		case LocalizedString.SurvialModeSubHeader:
			t.text = Lang.instance.survival_mode_sub_header;
			break;
		case LocalizedString.StoryModeSubHeaderSingleLine:
			// This is the one case that changes the string. Each '\n' becomes a space, so "A\nB"
			// shows as "A B" on a single line, while the plain story subheader case keeps the
			// break. Only '\n' characters are replaced.
			t.text = Lang.instance.story_mode_sub_header.Replace('\n',' ');
			break;
		case LocalizedString.SelectStageHeader:
			t.text = Lang.instance.select_stage_header;
			break;
		case LocalizedString.StagePaneAwardHeader:
			t.text = Lang.instance.stage_pane_award_header;
			break;
		case LocalizedString.StagePaneAwardsSubHeader:
			// The enum and field names differ here (Awards vs award). New cases should be checked
			// against the Lang field names, not built from the enum name.
			t.text = Lang.instance.stage_pane_award_sub_header;
			break;
		case LocalizedString.EqChangeButtonText:
			t.text = Lang.instance.eq_change_button_text;
			break;
		case LocalizedString.EqWeaponHeader:
			t.text = Lang.instance.eq_weapon_header;
			break;
		case LocalizedString.Eq2ndWeaponHeader:
			t.text = Lang.instance.eq_2nd_weapon_header;
			break;
		case LocalizedString.EqAmmoHeader:
			t.text = Lang.instance.eq_ammo_header;
			break;
		case LocalizedString.EqSupportHeader:
			t.text = Lang.instance.eq_support_header;
			break;
		case LocalizedString.Eq2ndSupportHeader:
			t.text = Lang.instance.eq_2nd_support_header;
			break;
		case LocalizedString.EqDailyUnlockText:
			t.text = Lang.instance.eq_daily_unlock_text;
			break;
		case LocalizedString.TryItText:
			t.text = Lang.instance.try_it_text;
			break;
		case LocalizedString.EquipText:
			t.text = Lang.instance.equip_text;
			break;
		case LocalizedString.WeaponStatDamageText:
			t.text = Lang.instance.weapon_stat_damage_text;
			break;
		case LocalizedString.WeaponStatFirerateText:
			t.text = Lang.instance.weapon_stat_firerate_text;
			break;
		case LocalizedString.WeaponStatClipSizeText:
			t.text = Lang.instance.weapon_stat_clipsize_text;
			break;
		case LocalizedString.UpgradeText:
			// Several enum members map to fields named differently, as here and for Pause, YouWon,
			// NoAmmo, Distance and DailyRewards below.
			t.text = Lang.instance.upgrade;
			break;
		case LocalizedString.UpgradeInProgress:
			t.text = Lang.instance.upgrade_in_progress;
			break;
		case LocalizedString.FinishNow:
			t.text = Lang.instance.finish_now;
			break;
		case LocalizedString.BuyText:
			t.text = Lang.instance.buy;
			break;
		case LocalizedString.InfoText:
			t.text = Lang.instance.info_text;
			break;
		case LocalizedString.ClipSizeMultiplierInfo:
			t.text = Lang.instance.clipsize_multiplier_info;
			break;
		case LocalizedString.FireRateMultiplierInfo:
			t.text = Lang.instance.firerate_multiplier_info;
			break;
		case LocalizedString.ExpMultiplierInfo:
			t.text = Lang.instance.exp_multiplier_info;
			break;
		case LocalizedString.PowerupChanceMultiplierInfo:
			t.text = Lang.instance.powerup_chance_multiplier_info;
			break;
		case LocalizedString.CoinsMultiplierInfo:
			t.text = Lang.instance.coins_multiplier_info;
			break;
		case LocalizedString.NoReloadInfo:
			t.text = Lang.instance.no_reload_info;
			break;		
		case LocalizedString.InfiniteAmmoInfo:
			t.text = Lang.instance.infinite_ammo_info;
			break;
		case LocalizedString.EnergyReloadTimeMultiplierInfo:
			t.text = Lang.instance.energy_reload_time_multiplier_info;
			break;
		case LocalizedString.LowAmmoText:
			t.text = Lang.instance.low_ammo_text;
			break;
		case LocalizedString.GoodJobText:
			t.text = Lang.instance.good_job_text;
			break;
		case LocalizedString.SettingsControlsHeader:
			t.text = Lang.instance.settings_controls_header;
			break;
		case LocalizedString.SettingsGraphicsHeader:
			t.text = Lang.instance.settings_graphics_header;
			break;
		case LocalizedString.SettingsSFXHeader:
			t.text = Lang.instance.settings_sfx_header;
			break;
		case LocalizedString.SettingsMusicHeader:
			t.text = Lang.instance.settings_music_header;
			break;
		case LocalizedString.ClaimAwardText:
			t.text = Lang.instance.claim_award_text;
			break;
		case LocalizedString.SettingsFacebookHeader:
			t.text = Lang.instance.settings_facebook_header;
			break;
		case LocalizedString.UnequipButton:
			t.text = Lang.instance.unequip_button;
			break;
		case LocalizedString.DailyWatchVideoText:
			t.text = Lang.instance.daily_watch_video_text;
			break;
		case LocalizedString.DailyFacebookConnectText:
			t.text = Lang.instance.daily_facebook_connect_text;
			break;
		case LocalizedString.DailyFacebookLikeText:
			t.text = Lang.instance.daily_facebook_like_text;
			break;
		case LocalizedString.DailyGplusLikeText:
			t.text = Lang.instance.daily_gplus_like_text;
			break;
		case LocalizedString.DailyFacebookInviteText:
			t.text = Lang.instance.daily_facebook_invite_text;
			break;
		case LocalizedString.SpecialOfferTitle:
			t.text = Lang.instance.special_offer_title;
			break;
		case LocalizedString.SpecialOfferSubtitle:
			t.text = Lang.instance.special_offer_subtitle;
			break;
		case LocalizedString.ChargeText:
			t.text = Lang.instance.charge_text;
			break;
		case LocalizedString.WatchText:
			t.text = Lang.instance.watch_text;
			break;
		case LocalizedString.EnergyPopupTitle:
			t.text = Lang.instance.energy_popup_title;
			break;
		case LocalizedString.EnergyPopupSubtitle:
			t.text = Lang.instance.energy_popup_subtitle;
			break;
		case LocalizedString.EnergyPopupInfoBuy:
			t.text = Lang.instance.energy_popup_info_buy;
			break;
		case LocalizedString.EnergyPopupWatchVideoText:
			t.text = Lang.instance.energy_popup_watch_video_text;
			break;
		case LocalizedString.EnergyPopupFullChargeText:
			t.text = Lang.instance.energy_popup_full_charge_text;
			break;
		case LocalizedString.OnlyText:
			t.text = Lang.instance.only_text;
			break;
		case LocalizedString.RaterHeader:
			t.text = Lang.instance.rater_header;
			break;
		case LocalizedString.RaterRate:
			t.text = Lang.instance.rater_rate;
			break;
		case LocalizedString.RaterNever:
			t.text = Lang.instance.rater_never;
			break;
		case LocalizedString.RaterLater:
			t.text = Lang.instance.rater_later;
			break;
		case LocalizedString.LoaderTaglineQuote:
			t.text = Lang.instance.loader_tagline_quote;
			break;
		case LocalizedString.LoaderTaglineAuthor:
			t.text = Lang.instance.loader_tagline_author;
			break;
		case LocalizedString.ReloadText:
			t.text = Lang.instance.reload_text;
			break;
		case LocalizedString.BailoutPromptTitle:
			t.text = Lang.instance.bailout_prompt_title;
			break;
		case LocalizedString.Pause:
			t.text = Lang.instance.pause_text;
			break;
		case LocalizedString.ContinueText:
			t.text = Lang.instance.continue_text;
			break;
		case LocalizedString.PointsText:
			t.text = Lang.instance.points_text;
			break;
		case LocalizedString.TotalText:
			t.text = Lang.instance.total_text;
			break;
		case LocalizedString.GameOver:
			t.text = Lang.instance.game_over;
			break;
		case LocalizedString.FinishText:
			t.text = Lang.instance.finish_text;
			break;
		case LocalizedString.AgainText:
			t.text = Lang.instance.again_text;
			break;
		case LocalizedString.YouWon:
			t.text = Lang.instance.you_win;
			break;
		case LocalizedString.BailoutSpecialOffer:
			t.text = Lang.instance.bailout_special_offer;
			break;
		case LocalizedString.BailoutSpecialOfferSubtitle:
			t.text = Lang.instance.bailout_special_offer_subtitle;
			break;
		case LocalizedString.StageRewardPopupTitle:
			t.text = Lang.instance.stage_reward_popup_title;
			break;
		case LocalizedString.StageRewardPopupSubtitle:
			t.text = Lang.instance.stage_reward_popup_subtitle;
			break;
		case LocalizedString.UnlockWeaponSlot2:
			t.text = Lang.instance.unlock_weapon_slot2;
			break;
		case LocalizedString.UnlockSupportSlot2:
			t.text = Lang.instance.unlock_support_slot2;
			break;
		case LocalizedString.NoAmmo:
			t.text = Lang.instance.no_ammo_txt;
			break;
		case LocalizedString.LevelUp:
			t.text = Lang.instance.level_up;
			break;
		case LocalizedString.ShopTabNameWeapons:
			t.text = Lang.instance.shop_tab_name_weapons;
			break;
		case LocalizedString.ShopTabNameSupport:
			t.text = Lang.instance.shop_tab_name_support;
			break;
		case LocalizedString.ShopTabNameAmmo:
			t.text = Lang.instance.shop_tab_name_ammo;
			break;
		case LocalizedString.ShopTabNamePowerup:
			t.text = Lang.instance.shop_tab_name_powerup;
			break;
		case LocalizedString.ShopTabNameClothing:
			t.text = Lang.instance.shop_tab_name_clothing;
			break;
		case LocalizedString.ShopTabNameCoins:
			t.text = Lang.instance.shop_tab_name_coins;
			break;
		// The tutorial members share their exact names with the Lang fields. Steps 0 to 4 and 17
		// have two headers and an info line, and steps 5 to 16 have only an info line.
		case LocalizedString.tutorial_0_header_1:
			t.text = Lang.instance.tutorial_0_header_1;
			break;
		case LocalizedString.tutorial_0_header_2:
			t.text = Lang.instance.tutorial_0_header_2;
			break;
		case LocalizedString.tutorial_0_info:
			t.text = Lang.instance.tutorial_0_info;
			break;
		case LocalizedString.tutorial_1_header_1:
			t.text = Lang.instance.tutorial_1_header_1;
			break;
		case LocalizedString.tutorial_1_header_2:
			t.text = Lang.instance.tutorial_1_header_2;
			break;
		case LocalizedString.tutorial_1_info:
			t.text = Lang.instance.tutorial_1_info;
			break;
		case LocalizedString.tutorial_2_header_1:
			t.text = Lang.instance.tutorial_2_header_1;
			break;
		case LocalizedString.tutorial_2_header_2:
			t.text = Lang.instance.tutorial_2_header_2;
			break;
		case LocalizedString.tutorial_2_info:
			t.text = Lang.instance.tutorial_2_info;
			break;
		case LocalizedString.tutorial_2_info_trigger:
			t.text = Lang.instance.tutorial_2_info_trigger;
			break;
		case LocalizedString.tutorial_3_header_1:
			t.text = Lang.instance.tutorial_3_header_1;
			break;
		case LocalizedString.tutorial_3_header_2:
			t.text = Lang.instance.tutorial_3_header_2;
			break;
		case LocalizedString.tutorial_3_info:
			t.text = Lang.instance.tutorial_3_info;
			break;
		case LocalizedString.tutorial_4_header_1:
			t.text = Lang.instance.tutorial_4_header_1;
			break;
		case LocalizedString.tutorial_4_header_2:
			t.text = Lang.instance.tutorial_4_header_2;
			break;
		case LocalizedString.tutorial_4_info:
			t.text = Lang.instance.tutorial_4_info;
			break;
		// From here to step 16 each tutorial step has a single info string and no header case.
		case LocalizedString.tutorial_5_info:
			t.text = Lang.instance.tutorial_5_info;
			break;
		case LocalizedString.tutorial_6_info:
			t.text = Lang.instance.tutorial_6_info;
			break;
		case LocalizedString.tutorial_7_info:
			t.text = Lang.instance.tutorial_7_info;
			break;
		case LocalizedString.tutorial_8_info:
			t.text = Lang.instance.tutorial_8_info;
			break;
		case LocalizedString.tutorial_9_info:
			t.text = Lang.instance.tutorial_9_info;
			break;
		case LocalizedString.tutorial_10_info:
			t.text = Lang.instance.tutorial_10_info;
			break;
		case LocalizedString.tutorial_11_info:
			t.text = Lang.instance.tutorial_11_info;
			break;
		case LocalizedString.tutorial_12_info:
			t.text = Lang.instance.tutorial_12_info;
			break;
		case LocalizedString.tutorial_13_info:
			t.text = Lang.instance.tutorial_13_info;
			break;
		case LocalizedString.tutorial_14_info:
			t.text = Lang.instance.tutorial_14_info;
			break;
		case LocalizedString.tutorial_15_info:
			t.text = Lang.instance.tutorial_15_info;
			break;
		case LocalizedString.tutorial_16_info:
			t.text = Lang.instance.tutorial_16_info;
			break;
		case LocalizedString.tutorial_17_header_1:
			t.text = Lang.instance.tutorial_17_header_1;
			break;
		case LocalizedString.tutorial_17_header_2:
			t.text = Lang.instance.tutorial_17_header_2;
			break;
		case LocalizedString.tutorial_17_info:
			t.text = Lang.instance.tutorial_17_info;
			break;
		case LocalizedString.AutoBuyAmmoSettingsHeader:
			t.text = Lang.instance.auto_buy_ammo_settings_header;
			break;
		case LocalizedString.Distance:
			t.text = Lang.instance.distance_text;
			break;
		case LocalizedString.CoinsText:
			t.text = Lang.instance.coins_text;
			break;
		case LocalizedString.ChestsCollectedText:
			t.text = Lang.instance.chests_collected_text;
			break;
		case LocalizedString.SkullsText:
			t.text = Lang.instance.skulls_text;
			break;
		case LocalizedString.DailyRewards:
			t.text = Lang.instance.daily_reward_text;
			break;
		// The on and off labels are separate values. The component never switches between them
		// itself, so some other code must change text and then call UpdateUI to flip what is
		// shown.
		case LocalizedString.AutobuyOn:
			t.text = Lang.instance.autobuy_on;
			break;
		case LocalizedString.AutobuyOff:
			t.text = Lang.instance.autobuy_off;
			break;
		case LocalizedString.SurvivalReqLevel:
			t.text = Lang.instance.survival_req_level;
			break;
		case LocalizedString.ReachSafeZone:
			t.text = Lang.instance.reach_safe_zone;
			break;
		case LocalizedString.ReachSafeZonePrevious:
			t.text = Lang.instance.reach_safe_zone_previous;
			break;
		case LocalizedString.SaveHimText:
			t.text = Lang.instance.save_him_text;
			break;
		case LocalizedString.ReviveCost:
			t.text = Lang.instance.revive_cost;
			break;
		case LocalizedString.SkipText:
			t.text = Lang.instance.skip_text;
			break;
		case LocalizedString.RemainingTime:
			t.text = Lang.instance.remaining_time;
			break;
		case LocalizedString.Restore:
			t.text = Lang.instance.restore;
			break;

		default:
			// Reached by any LocalizedString value without a case, such as a member added to the
			// enum but not here, or an int cast to a value the enum does not define. In that case
			// ToString gives the number. The exception reaches whoever called Awake, OnEnable or
			// UpdateUI, and the TextMesh keeps its previous text.
			throw new Exception("Unknown enum value: " + text.ToString() +", make sure you've properly implemented all texts!");
		}
	}
}
