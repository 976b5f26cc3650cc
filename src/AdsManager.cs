/*
 * Shows a banner ad through the native plugin until StoreManager reports the product named by
 * identifier as purchased, then removes it. Start adds the banner when autoShow is set and the
 * product is not owned, subscribes to purchase events, and starts polling. Fullscreen ads are
 * split between two providers.
 */
using UnityEngine;
using System.Collections;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance;


	public bool autoShow;
	public string identifier;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (autoShow && !IsAdFree()) {
			Add();
		}
		StoreManager.instance.purchaseDoneHandler += OnPurchaseDone;
	
		if (!IsAdFree())  {
			StartCoroutine("CheckPurchases");
		}
	}

	public void Add() {
		AdsPluginIOS.AdsAdd ();
	}

	public void Remove() {
		AdsPluginIOS.AdsRemove ();
	}

	void OnPurchaseDone () {
		if (IsAdFree()) {
			Remove();
		}
	}

	public bool IsAdFree() {
		return StoreManager.instance.IsPurchased(identifier);
	}

	public void Show() {
		AdsPluginIOS.AdsShow ();
	}

	public void Hide() {
		AdsPluginIOS.AdsHide ();
	}

	/// <summary>
	/// Started by name from Start. Each pass removes the banner if the product is now owned and
	/// then stops; otherwise it checks again two seconds later.
	/// </summary>
	IEnumerator CheckPurchases() {
		while (true) {
			OnPurchaseDone();
			if (IsAdFree()) break;
			yield return new WaitForSeconds (2);
		}
	}

	public bool HasFullscreenAds() {
		return ChartBoostManager.instance.HasCachedInterstitial()
		|| RevmobManager.instance.HasCachedInterstitial();
	}

	public void ShowFullscreenAds() {
		float chartboostRatio = AdsPluginIOS.GetChartboostRatio();
		float random = Random.Range (0.0f, 1.0f);
			// The Show calls sit inside the conditions, so the branches are empty. With ratio 0.3
			// and random 0.2, ChartBoost is tried first; if nothing is cached there, Revmob is
			// tried, then ChartBoost again.
			if (random < chartboostRatio && ChartBoostManager.instance.ShowCachedInterstitial()) {
			}
			else if (RevmobManager.instance.ShowCachedInterstitial()) {
			} else {
				ChartBoostManager.instance.ShowCachedInterstitial();
			}

	}
}
