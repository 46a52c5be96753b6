// The example host: the engine's part. It builds the game scene, then reads one command a line
// from standard input: a click (Type.Method args), set Type.field value, frames N, pause, resume,
// show. An optional argument gives the id of the notification that launched the app.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

GameScene.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while ((line = Console.ReadLine()) != null)
{
	var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
	if (words.Length == 0) continue;
	try
	{
		Run(words);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + (e.InnerException ?? e).Message);
	}
}

static void Run(string[] words)
{
	switch (words[0])
	{
		case "frames":
			for (int i = int.Parse(words[1]); i > 0; i--) EngineHost.RunFrame(1f / 60f);
			return;
		case "pause":
		case "resume":
			EngineHost.SendApplicationPause(words[0] == "pause");
			return;
		case "show":
			foreach (var g in EngineHost.Scene.Where(g => g.activeInHierarchy))
				if (g.GetComponent<Text>() is Text text) Console.WriteLine($"{PathOf(g.transform)}: {text.text}");
				else if (g.GetComponent<Image>()?.overrideSprite is Sprite sprite) Console.WriteLine($"{PathOf(g.transform)}: sprite {sprite.texture.width}x{sprite.texture.height}");
			return;
		case "set":
			var (owner, type, field) = Find(words[1]);
			var info = type.GetField(field);
			info.SetValue(owner, Convert(words[2], info.FieldType));
			return;
	}
	var (component, componentType, name) = Find(words[0]);
	var given = words.Skip(1).ToArray();
	var method = componentType.GetMethods().First(m => m.Name == name && m.GetParameters().Length >= given.Length && m.GetParameters().Count(p => !p.IsOptional) <= given.Length);
	var values = method.GetParameters().Select((p, i) => i < given.Length ? Convert(given[i], p.ParameterType) : p.DefaultValue).ToArray();
	var result = method.Invoke(component, values);
	if (method.ReturnType != typeof(void)) Console.WriteLine(result);
}

// The scene's component of the named type (none for a stand-in's static member), the type, and
// the member named after the dot.
static (Component, Type, string) Find(string typeAndMember)
{
	var parts = typeAndMember.Split('.');
	var type = typeof(IntegrationManager).Assembly.GetTypes().First(t => t.Name == parts[0]);
	if (!typeof(Component).IsAssignableFrom(type)) return (null, type, parts[1]);
	var component = (Component)UnityEngine.Object.FindObjectOfType(type) ?? throw new Exception("no active " + parts[0] + " in the scene");
	return (component, type, parts[1]);
}

static object Convert(string value, Type type)
{
	return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
}

static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
