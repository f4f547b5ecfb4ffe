using System;

/// <summary>
/// The message that the MessageDispatcher delivers from one entity to another.
/// </summary>

namespace FrozenFramework.Messaging
{
	public class Telegram
	{
		/// <summary>
		/// The entity that sent the message.
		/// </summary>
		public GameEntity Sender { get; private set; }

		/// <summary>
		/// The entity that receives the message.
		/// </summary>
		public GameEntity Receiver { get; private set; }

		/// <summary>
		/// The message itself.
		/// </summary>
		public String Msg { get; private set; }

		public Telegram(GameEntity sender, GameEntity receiver, String msg){
			Sender = sender;
			Receiver = receiver;
			Msg = msg;
		}
	}
}
