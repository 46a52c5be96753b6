// Stand-in for the device's share sheet (UM_ShareUtility): writes the channel, the text and the
// image's size during the call.
using System;
using UnityEngine;

public static class UM_ShareUtility
{
	public static void FacebookShare(string text, Texture2D texture = null) => Sheet("Facebook", text, texture);

	public static void TwitterShare(string text, Texture2D texture = null) => Sheet("Twitter", text, texture);

	public static void WhatsappShare(string text, Texture2D texture) => Sheet("WhatsApp", text, texture);

	public static void ShareMedia(string caption, string message, Texture2D texture = null) => Sheet("Native", caption + ": " + message, texture);

	static void Sheet(string channel, string text, Texture2D texture)
	{
		Console.WriteLine($"Share on {channel}: {text}" + (texture == null ? "" : $" [image {texture.width}x{texture.height}]"));
	}
}
