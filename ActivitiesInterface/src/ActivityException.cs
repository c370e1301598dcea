/*
 * Exception that carries only a message, for errors raised by activities.
 */
using System;

namespace ActivitiesInterface
{
	public class ActivityException : Exception
	{
		public ActivityException(string message) : base(message) { }
	}
}
