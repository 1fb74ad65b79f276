using System;
using UnityEngine;

/// <summary>
/// Opens the Google+ prompt in the browser, for a given id or the plain page.
/// </summary>
public static class GooglePlus2x
{
	private const string PLUS_URL = "https://plus.google.com/";

	private static string backgroundUrl;

	public static void setupUrl(string url)
	{
		backgroundUrl = url;
	}

	public static void showGooglePlus(string id)
	{
		Application.OpenURL(PLUS_URL + id + Background());
	}

	public static void showGooglePlus()
	{
		showGooglePlus(string.Empty);
	}

	private static string Background()
	{
		return string.IsNullOrEmpty(backgroundUrl) ? string.Empty : "?bg=" + Uri.EscapeDataString(backgroundUrl);
	}
}
