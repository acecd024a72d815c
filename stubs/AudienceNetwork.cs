// Stand-in for Facebook's Audience Network native ads (AudienceNetwork.NativeAd): no network. A
// well-formed placement ID ("digits_digits") loads a placeholder ad made from the ID; any other fails.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public class NativeAd : UnityEngine.Object, IDisposable
	{
		readonly string placementId;

		public Action NativeAdDidLoad, NativeAdWillLogImpression, NativeAdDidClick;
		public Action<string> NativeAdDidFailWithError;

		public string Title, CallToAction, IconImageURL, CoverImageURL, AdChoicesImageURL, AdChoicesLinkURL;
		public Sprite IconImage, CoverImage, AdChoicesImage;

		public NativeAd(string placementId) { this.placementId = placementId; }

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons)
		{
			foreach (Button button in clickableButtons)
				button.onClick.AddListener(() => NativeAdDidClick?.Invoke());
		}

		public void LoadAd()
		{
			if (!Regex.IsMatch(placementId, @"^\d+_\d+$"))
			{
				NativeAdDidFailWithError?.Invoke("Invalid placement ID " + placementId);
				return;
			}
			string address = "https://ads.invalid/" + placementId;
			Title = "Ad " + placementId;
			CallToAction = "Learn more";
			IconImageURL = address + "/icon.png";
			CoverImageURL = address + "/cover.png";
			AdChoicesImageURL = address + "/adchoices.png";
			AdChoicesLinkURL = address + "/adchoices";
			// Here both callbacks fire inside LoadAd, before it returns; the Audience Network SDK
			// loads over the network and calls them later.
			NativeAdDidLoad?.Invoke();
			NativeAdWillLogImpression?.Invoke();
		}

		public IEnumerator LoadIconImage(string url)
		{
			yield return null;
			IconImage = Blank(url);
		}

		public IEnumerator LoadCoverImage(string url)
		{
			yield return null;
			CoverImage = Blank(url);
		}

		public IEnumerator LoadAdChoicesImage(string url)
		{
			yield return null;
			AdChoicesImage = Blank(url);
		}

		static Sprite Blank(string url)
		{
			Texture2D texture = new Texture2D(64, 64) { name = url };
			return Sprite.Create(texture, new Rect(0, 0, 64, 64), new Vector2(.5f, .5f));
		}

		public void Dispose() { destroyed = true; }
	}
}
