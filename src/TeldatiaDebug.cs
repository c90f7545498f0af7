/*
 * Logging is gated by a privilege level: when it is positive, each message goes to the Unity
 * console at once and is also queued with a timestamp. A coroutine started by SetPrivilege drains
 * that queue into files under the persistent data path. Log entries go to log.txt, while warnings
 * and errors share warning.txt. Separate helpers send text to a server, either as a packet or as
 * an HTTP form post.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public sealed class TeldatiaDebug
{
	/// <summary>
	/// Indexed by the Level value, so the enum order Log, Warning, Error must match this array.
	/// </summary>
	static readonly string[] FileNames = {"log.txt", "warning.txt", "error.txt"};
	static int privilege = 0;
	static string _persistentDataPath = null;
	
	private class Message
	{
		public Level level;
		public string text;
	}
	
	public enum Level : int
	{
		None = -1,
		Log,
		Warning,
		Error
	}
	static List<Message> queue = new List<Message>();
	
	/// <summary>
	/// Empties log.txt and warning.txt before first use; error.txt is not cleared here.
	/// </summary>
	static TeldatiaDebug()
	{
		Clear(Level.Log);
		Clear(Level.Warning);
	}
	
	public static void SetPrivilege(int value)
	{
		privilege = value;
		// Every call with a positive value starts another drain coroutine.
		if(privilege > 0) TeldatiaThread.Start(LogFileProc());
	}
	
	private static void Println(object text, Level level)
	{
		switch(level)
		{
		case Level.Log: UnityEngine.Debug.Log(text); break;
		case Level.Warning: UnityEngine.Debug.LogWarning(text); break;
		case Level.Error: UnityEngine.Debug.LogError(text); break;
		}
		
		// The bracketed timestamp is built now, so file lines show when the message was logged
		// rather than when it was flushed.
		queue.Add(new Message{level = level, text = string.Format("[{0}]{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), text)});
	}
	
	public static void Clear(Level level)
	{
		using(File.Open(GetPath(level), FileMode.Create)) {}
	}

	public static string GetPath(Level level)
	{
		// Reads the path from Unity once and reuses the cached value afterwards.
		if(string.IsNullOrEmpty(_persistentDataPath)) _persistentDataPath = UnityEngine.Application.persistentDataPath;
		
		if(level == Level.None) return _persistentDataPath;
		// Example: Level.Warning is 1, which gives "<persistentDataPath>/warning.txt".
		string path = string.Format("{0}/{1}", _persistentDataPath, FileNames[(int)level]);
		return path;
	}

	static IEnumerator LogFileProc()
	{
		while(true)
		{
			List<Message> ls = queue.FindAll(x => x.level == Level.Log);
			if(ls.Count > 0)
			{
				using(FileStream stream = File.Open(GetPath(Level.Log), FileMode.Append))
				using(StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding(936)))
				foreach(string text in ls.Select(x => x.text))
				writer.WriteLine(text);
			}
			// Removes entries only after they are written, and only this level, so other levels
			// stay queued for the next block.
			queue.RemoveAll(x => x.level == Level.Log);
			
			ls = queue.FindAll(x => x.level == Level.Warning || x.level == Level.Error);
			if(ls.Count > 0)
			{
				using(FileStream stream = File.Open(GetPath(Level.Warning), FileMode.Append))
				using(StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding(936)))
				foreach(string text in ls.Select(x => x.text))
				writer.WriteLine(text);
			}
			queue.RemoveAll(x => x.level == Level.Warning || x.level == Level.Error);
			
			//auto shrink file
			//long file size 50mb
			if(new FileInfo(GetPath(Level.Log)).Length >= 50 * 1000000) Clear(Level.Log);
			if(new FileInfo(GetPath(Level.Warning)).Length >= 50 * 1000000) Clear(Level.Warning);
			
			yield return null;
		}
	}
	
	public static void LogToServer(string text)
	{
		// Sends whatever the privilege level, prefixing the player id, so "boom" from player 42
		// becomes "[42]boom".
		var playerService = TeldatiaModuleManager.dataModule.playerService;
		var networkModule = TeldatiaModuleManager.networkModule;
		var msg = string.Format("[{0}]{1}", playerService.playerId, text);
		networkModule.SendPacket(new Packet.LogErrorPacket{ msg = msg}, false);
	}
	
	public static void Log(object message)
	{
		if(privilege > 0) Println(message, Level.Log);
	}

	public static void LogError(object message)
	{
		if(privilege > 0) Println(message, Level.Error);
	}

	public static void LogWarning(object message)
	{
		if(privilege > 0) Println(message, Level.Warning);
	}
	
	public static void LogObject(object packet)
	{
		// Returns before serializing, so the JSON cost is skipped when logging is off.
		if(privilege <= 0) return;
		
		string text = ToString(packet);
		Log(text);
	}
	
	public static IEnumerator NetLogCoroutine(string account, string text)
	{
		// Uses the first resolved address and a fixed port; the coroutine then yields until the
		// form post finishes.
		IPAddress ipAddress = Dns.GetHostEntry("loghost.example").AddressList[0];
		string url = string.Format("{0}:{1}", ipAddress.ToString(), 13000);
		
		WWWForm form = new WWWForm();
		form.AddField("account", account);
		form.AddBinaryData("text", Encoding.Default.GetBytes(text));
		
		WWW www = new WWW(url, form);
		yield return www;
	}

	#region jsonNet
	public static string ToString(object obj)
	{
		return JsonConvert.SerializeObject(obj);
	}
	#endregion
}
