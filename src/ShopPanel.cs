/*
 * Runs the upgrade shop shown during pause: paged item buttons, an info label, and a buy button
 * whose text and enabled state follow the selected item's level, max level and the player's coins.
 * A selection flows from an OnXButton handler through OnBonusButton and UpdateShop to
 * UpdateBuyButton. OnBuyButton spends coins, raises the level in LevelManager, refreshes the
 * BonusManager drop weights and saves. currentPage and currentItem are shared by the paging and
 * selection code, and Show resets both. Click handlers return early unless the game state is
 * Pause.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopPanel : MonoBehaviour
{
	public GameObject facebookButton;
	public GameObject twitterButton;
	public GameObject buyButton;
	public GameObject nextPageButton;
	public GameObject prevPageButton;
	public GameObject playText;
	public ScoreLabel scoreLabel;
	public UILabel buyButtonLabel;
	public UISprite buyButtonBackground;
	public UILabel infoLabel;
	public GameObject ItemsHolder;
	public ShopItem[] ShopItems;
	/// <summary>
	/// Filled in Start from ShopItems by Type; a duplicate Type makes Add throw.
	/// </summary>
	private Dictionary<BonusType, ShopItem> shopDictionary = new Dictionary<BonusType, ShopItem>();

	/// <summary>
	/// Page p shows ShopItems indices 6p up to min(Length, 6p+6) - 1, for example indices 6 to 11
	/// on page 1.
	/// </summary>
	private const int ITEMS_ON_PAGE = 6;
	const int MAX_PAGES = 2;
	int currentPage;
	private ShopItem currentItem;

	void Start ()
	{
		// Looks up the "Label" and "Back" children, replacing whatever the inspector assigned.
		buyButtonLabel = buyButton.transform.FindChild("Label").GetComponent<UILabel>();
		buyButtonBackground = buyButton.transform.FindChild("Back").GetComponent<UISprite>();
		
		foreach(var shopItem in ShopItems)
		{
			shopDictionary.Add(shopItem.Type, shopItem);
		}

		foreach (var shopItem in ShopItems) {
			shopItem.Hide();
		}

		UpdateNextPrevButtons();
		
		Hide();
	}

	/// <summary>
	/// Only the current page's items need hiding, since paging already hid the others.
	/// </summary>
	public void Hide()
	{
		AdsControl.Hide();

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			item.Hide();
		}

		facebookButton.gameObject.SetActive(false);
		twitterButton.gameObject.SetActive(false);
		buyButton.gameObject.SetActive(false);
		infoLabel.gameObject.SetActive(false);

		nextPageButton.gameObject.SetActive(false);
		prevPageButton.gameObject.SetActive(false);

		scoreLabel.Hide();
	}

	public void Show()
	{
		AdsControl.Show();

		// Reopening always starts on page 0 with nothing selected.
		currentPage = 0;
		currentItem = null;
		
		UpdateButtons();

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			if(LevelManager.GetLevel(item.Type) >= LevelManager.GetMaxLevel(item.Type))
			{
				item.Show(true);
			}
			else
			{
				item.Show(false);
			}
		}
		
		infoLabel.gameObject.SetActive(true);
		
		facebookButton.gameObject.SetActive(true);
		twitterButton.gameObject.SetActive(true);
		nextPageButton.gameObject.SetActive(true);
		
		infoLabel.text = string.Empty;

		UpdateBuyButton(BonusType.None);
		scoreLabel.Show();
		
		UpdateNextPrevButtons();

		TutorialManager.ShowTutorial(TutorialType.NextPage);
	}

	/// <summary>
	/// The level label reads like "Lvl. 2/5". A price gets one space fewer than its digit count
	/// appended, so "250" becomes "250" plus two spaces. Maxed Gamble shows the gamble price with
	/// the coin icon, maxed EndBag shows fixed text, and other maxed items show MAX, both without
	/// the coin. The unmaxed branch leaves the coin as it is.
	/// </summary>
	private void UpdateButtons()
	{
		foreach (var shopItem in ShopItems) {
			shopItem.label.text = "Lvl. " + LevelManager.GetLevel(shopItem.Type).ToString() + "/" + LevelManager.GetMaxLevel(shopItem.Type).ToString();
			
			if(LevelManager.GetLevel(shopItem.Type) >= LevelManager.GetMaxLevel(shopItem.Type))
			{
				if(shopItem.Type == BonusType.Gamble)
				{
					shopItem.buttonLabel.text = LevelManager.GetGamblePrice().ToString();
					string space = string.Empty;
					for(int i = 0; i < shopItem.buttonLabel.text.Length - 1; i++)
					{
						space += " ";
					}
					shopItem.buttonLabel.text += space;
					shopItem.coin.SetActive(true);
				}
				else if(shopItem.Type == BonusType.EndBag)
				{
					shopItem.buttonLabel.text = "A BAG?  ";
					shopItem.coin.SetActive(false);
				}
				else
				{
					shopItem.buttonLabel.text = "MAX   ";
					shopItem.coin.SetActive(false);
				}
			}
			else
			{
				string space = string.Empty;
				shopItem.buttonLabel.text = LevelManager.GetPrice(shopItem.Type).ToString();
				for(int i = 0; i < shopItem.buttonLabel.text.Length - 1; i++)
				{
					space += " ";
				}
				shopItem.buttonLabel.text += space;
			}
		}
	}

	private void UpdateNextPrevButtons()
	{
		if(currentPage < MAX_PAGES - 1)
		{
			nextPageButton.gameObject.SetActive(true);
		}
		else
		{
			nextPageButton.gameObject.SetActive(false);
		}
		
		if(currentPage > 0)
		{
			prevPageButton.gameObject.SetActive(true);
		}
		else
		{
			prevPageButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Any type other than None needs currentItem set, because the max-level check reads
	/// currentItem while the price uses type.
	/// </summary>
	private void UpdateBuyButton(BonusType type)
	{
		playText.SetActive (false);
		if(type == BonusType.None)
		{
			buyButton.SetActive(false);
			return;
		}

		buyButton.SetActive(true);
		
		if(LevelManager.GetLevel(currentItem.Type) >= LevelManager.GetMaxLevel(currentItem.Type))
		{
			if(type == BonusType.Gamble)
			{
				playText.SetActive (true);
			}

			// Maxed Gamble shows PLAY only when coins cover the gamble price; otherwise it falls
			// through to the disabled MAX state. playText shows either way.
			if(type == BonusType.Gamble && GameManager.Coins >= LevelManager.GetGamblePrice())
			{
				SetBuyButton_Play();
			}
			else if(type == BonusType.EndBag)
			{
				SetBuyButton_End();
			}
			else
			{
				SetBuyButton_Max();
			}

			return;
		}
		
		var price = LevelManager.GetPrice(type);
		
		// Unmaxed items show BUY when coins cover the price and the disabled NOPE! state
		// otherwise.
		if(GameManager.Coins >= price)
		{
			SetBuyButton_Buy();
		}
		else
		{
			SetBuyButton_Nope();
		}
	}
	
	private void SetBuyButton_End()
	{
		buyButton.GetComponent<UIButton>().enabled = true;
		buyButtonLabel.text = "WATCH";
		buyButtonBackground.color = new Color(1f, 1f, 1f);
	}

	private void SetBuyButton_Play()
	{
		buyButton.GetComponent<UIButton>().enabled = true;
		buyButtonLabel.text = "PLAY";
		buyButtonBackground.color = new Color(1f, 1f, 1f);
	}

	/// <summary>
	/// Disabled states turn off the UIButton and grey the background; enabled ones restore white.
	/// </summary>
	private void SetBuyButton_Nope()
	{
		buyButton.GetComponent<UIButton>().enabled = false;
		buyButtonLabel.text = "NOPE!";
		buyButtonBackground.color = new Color(0.5f, 0.5f, 0.5f);
	}
	
	private void SetBuyButton_Max()
	{
		buyButton.GetComponent<UIButton>().enabled = false;
		buyButtonLabel.text = "MAX";
		buyButtonBackground.color = new Color(0.5f, 0.5f, 0.5f);
	}
	
	private void SetBuyButton_Buy()
	{
		buyButton.GetComponent<UIButton>().enabled = true;
		buyButtonLabel.text = "BUY";
		buyButtonBackground.color = new Color(1f, 1f, 1f);
	}
	
	/// <summary>
	/// The previous selection loses its highlight first. A type with no entry in ShopItems makes
	/// the dictionary lookup throw.
	/// </summary>
	private void OnBonusButton(BonusType type)
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;
		
		if(currentItem != null)
		{
			currentItem.SetNormalBackground();
		}
		
		currentItem = shopDictionary[type];
		
		currentItem.SetActiveBackground();
		
		UpdateShop(currentItem.Type);
	}

	void ClearShop()
	{
		infoLabel.text = string.Empty;
		
		UpdateBuyButton(BonusType.None);
		
		if(currentItem != null)
		{
			currentItem.SetNormalBackground();
		}
	}
	
	/// <summary>
	/// The [LEVEL] placeholder in the info text becomes the next-level percentage, or is removed
	/// once the item is maxed.
	/// </summary>
	private void UpdateShop(BonusType type)
	{
		infoLabel.text = LevelManager.GetShopInfo(type);
		
		if(LevelManager.GetLevel(currentItem.Type) >= LevelManager.GetMaxLevel(currentItem.Type))
		{
			infoLabel.text = infoLabel.text.Replace("[LEVEL]", string.Empty);
		}
		else
		{
			infoLabel.text = infoLabel.text.Replace("[LEVEL]", GetPercentString(type));
		}
		
		UpdateBuyButton(type);
	}
	
	private void OnBuyButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;
		if(currentItem == null) return;

		// Maxed items do not level up: Gamble opens the lottery if affordable, and EndBag opens
		// the end-game panel.
		if(LevelManager.GetLevel(currentItem.Type) >= LevelManager.GetMaxLevel(currentItem.Type))
		{
			if(currentItem.Type == BonusType.Gamble && GameManager.Coins >= LevelManager.GetGamblePrice())
			{
				OnPlayButton();
			}
			
			if(currentItem.Type == BonusType.EndBag)
			{
				OnEndGame();
			}

			return;
		}
		
		var price = LevelManager.GetPrice(currentItem.Type);
		
		if(GameManager.Coins < price)
		{
			return;
		}
		
		SoundsManager.Play("buying");
		
		// Coins and level change before the refreshes so button labels, drop weights and the save
		// all see the new level.
		GameManager.Coins -= price;
		LevelManager.SetLevel(currentItem.Type, LevelManager.GetLevel(currentItem.Type) + 1);
		
		UpdateButtons();
		
		BonusManager.UpdateBonusLevels();
		
		GameManager.SaveGame();
		
		UpdateShop(currentItem.Type);
	}
	
	/// <summary>
	/// Uses the same 1 + level × BonusScale multiplier as the drop weights, at level + 1. Example:
	/// level 2 with BonusScale 0.25 gives (1 + 0.75) × 100 = 175, and the int cast drops any
	/// fraction.
	/// </summary>
	private string GetPercentString(BonusType type)
	{	
		return "\nNext level will increase drop rate to " + ((int)((1 + (LevelManager.GetLevel(type) + 1) * GameManager.BonusScale) * 100)).ToString() + "%!";
	}
	
	private void OnEndGame()
	{
		GUIManager.ShowEndGamePanel();
	}

	#region buttons
	/// <summary>
	/// ClearShop resets the text, the buy button and the highlight but leaves currentItem assigned.
	/// </summary>
	public void OnBackgroundClick()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;
		
		ClearShop();
	}
	
	public void OnGiftButton()
	{
		OnBonusButton(BonusType.Gift);
	}
	
	public void OnBallButton()
	{
		OnBonusButton(BonusType.Speed);
	}
	
	public void OnSnowButton()
	{
		OnBonusButton(BonusType.Snow);
	}
	
	public void OnMagnetButton()
	{
		OnBonusButton(BonusType.Magnet);
	}
	
	public void OnSnailButton()
	{
		OnBonusButton(BonusType.Snail);
	}
	
	public void OnArrowsButton()
	{
		OnBonusButton(BonusType.Arrows);
	}

	public void OnBananaTimeButton()
	{
		OnBonusButton(BonusType.BananaTime);
	}

	public void OnFistButton()
	{
		OnBonusButton(BonusType.Fist);
	}

	public void OnGambleButton()
	{
		OnBonusButton(BonusType.Gamble);
	}

	public void OnMoneyButton()
	{
		OnBonusButton(BonusType.Money);
	}

	public void OnPlusOneButton()
	{
		OnBonusButton(BonusType.PlusOne);
	}

	public void OnEndBagButton()
	{
		OnBonusButton(BonusType.EndBag);
	}

	public void OnFacebookButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;

		// When KongregateManager.Enable is set the page opens through browser JavaScript in the
		// top window; otherwise Application.OpenURL is used.
		if(KongregateManager.Enable)
		{
			Application.ExternalEval("window.open('https://www.facebook.com/example.studio.page','_top')");	
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/example.studio.page");
		}
	}

	public void OnTwitterButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;

		if(KongregateManager.Enable)
		{
			Application.ExternalEval("window.open('https://twitter.com/example_studio','_top')");	
		}
		else
		{
			Application.OpenURL("https://twitter.com/example_studio");
		}
	}

	/// <summary>
	/// Hides the current page, advances with a clamp at page 1, and shows the new one; the
	/// selection is cleared only when the page actually changed, so a click on the last page keeps
	/// it.
	/// </summary>
	public void OnNextPageButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;

		int previousPage = currentPage;

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			item.Hide();
		}

		currentPage = Mathf.Min(1, currentPage + 1);

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			if(LevelManager.GetLevel(item.Type) >= LevelManager.GetMaxLevel(item.Type))
			{
				item.Show(true);
			}
			else
			{
				item.Show(false);
			}
		}
		
		if(currentPage != previousPage)
		{
			ClearShop();
		}
		
		UpdateNextPrevButtons();
	}

	public void OnPrevPageButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;

		int previousPage = currentPage;

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			item.Hide();
		}
		
		// Clamped at page 0, so on the first page this just redraws the same items.
		currentPage = Mathf.Max(0, currentPage - 1);

		for(int i = ITEMS_ON_PAGE * currentPage; i < Mathf.Min(ShopItems.Length, ITEMS_ON_PAGE * (currentPage + 1)); i++)
		{
			var item = ShopItems[i];
			if(LevelManager.GetLevel(item.Type) >= LevelManager.GetMaxLevel(item.Type))
			{
				item.Show(true);
			}
			else
			{
				item.Show(false);
			}
		}

		if(currentPage != previousPage)
		{
			ClearShop();
		}

		UpdateNextPrevButtons();
	}

	/// <summary>
	/// Reached only from OnBuyButton after it checked that coins cover the gamble price, which is
	/// then deducted and saved before the lottery opens.
	/// </summary>
	private void OnPlayButton()
	{
		if(GameManager.CurrentGameState != GameStates.Pause) return;
		
		SoundsManager.Play("buying");
		
		GameManager.Coins -= LevelManager.GetGamblePrice();

		UpdateButtons();
		GameManager.SaveGame();
		UpdateBuyButton(BonusType.Gamble);

		GUIManager.ShowGamblePanel();
	}

	/// <summary>
	/// Setting the state to Gamble makes the Pause-guarded handlers ignore clicks until
	/// HideGamblePanel restores Pause and refreshes the labels.
	/// </summary>
	public void ShowGamblePanel()
	{
		infoLabel.text = "LOTTERY!";
		shopDictionary[BonusType.Gamble].Hide();
		GameManager.CurrentGameState = GameStates.Gamble;
	}

	public void HideGamblePanel()
	{
		infoLabel.text = string.Empty;
		shopDictionary[BonusType.Gamble].Show(true);
		GameManager.CurrentGameState = GameStates.Pause;
		UpdateButtons();
	}
	#endregion
}
