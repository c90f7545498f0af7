/*
 * An Exception subclass that adds no members of its own.
 */
using System;

public class NotImplementedException : Exception
{
	public NotImplementedException() : base()
	{
	}
}
