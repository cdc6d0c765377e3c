// Stand-in for Stan's Assets "Android Native" plugin (rating page, share intents, camera): not the plugin's code.
// Nothing leaves the machine: what would be opened or shared is kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeUtility
{
	public static readonly List<string> OpenedPages = new List<string>();

	public static void OpenAppRatingPage(string url)
	{
		OpenedPages.Add(url);
		Debug.Log("[Android stand-in] rating page opened: " + url);
	}
}

public class SharedPost
{
	public string caption;
	public string message;
	public int imageWidth;
	public int imageHeight;
	public string packageNamePattern;
}

public static class AndroidSocialGate
{
	public static readonly List<SharedPost> Shares = new List<SharedPost>();

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		SharedPost post = new SharedPost();
		post.caption = caption;
		post.message = message;
		post.imageWidth = texture.width;
		post.imageHeight = texture.height;
		post.packageNamePattern = packageNamePattern;
		Shares.Add(post);
		Debug.Log("[Android stand-in] share intent '" + caption + "' (" + texture.width + "x" + texture.height + " image) to '" + packageNamePattern + "'");
	}
}

public class GallerySaveResult
{
	public bool IsSucceeded;
	public string imagePath;
}

public class AndroidCamera
{
	public static readonly AndroidCamera instance = new AndroidCamera();

	public event Action<GallerySaveResult> OnImageSaved = delegate { };

	public void SaveImageToGallery(Texture2D image, string name)
	{
		GallerySaveResult result = new GallerySaveResult();
		// Unlike the plugin, which saves to the gallery and reports back later, nothing is written
		// here: the event fires at once, succeeds for any non-null image, and gives the passed
		// name as the path.
		result.IsSucceeded = image != null;
		result.imagePath = name;
		OnImageSaved(result);
	}
}
