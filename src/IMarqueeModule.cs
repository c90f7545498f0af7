/*
 * Queues marquee messages. It takes in arrays of Marquee entries, hands them out one at a time
 * through GetNextMessage and reports a MessageCount. Listeners subscribe with add/remove pairs,
 * either parameterless or receiving a string.
 */
using UnityEngine;
using System;
using Packet;


public interface IMarqueeModule
{

	MarqueeModule.MarqueeMessage GetNextMessage ();	

	void AddMessageEvent(Action showEvent);

	void RemoveMessageEvent(Action showEvent);

	int MessageCount();

	void AddMarquees(Marquee[] marquees);

	void AddMessageEventNow(Action<string> messageEvent);
	void RemoveMessageEventNow(Action<string> messageEvent);

}
