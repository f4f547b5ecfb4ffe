using UnityEngine;
using System;
using FrozenFramework.Messaging;
using FrozenFramework.Utils;
using FrozenFramework;

/// <summary>
/// A message dispatcher implemented as a singleton class
/// it only deals with message communicating between entities
/// and at the moment is quite naive.
/// </summary>

namespace FrozenFramework
{	
	public class MessageDispatcher
	{
		private static readonly MessageDispatcher _instance = new MessageDispatcher();

		/// <summary>
		/// Singleton access.
		/// </summary>
		public static MessageDispatcher Instance{
			get { return _instance;}
		}

		// hide the constructor to hide any attempt to execute it	
		private MessageDispatcher(){}

		/// <summary>
		/// It pushes the message to the receveir.
        /// Not very dynamic.
		/// </summary>
		private void Discharge(GameEntity receiver, Telegram msg){
			if(!receiver.HandleMessage(msg)){
				System.Console.Write("Message not Handled");
			}
		}

        /// <summary>
        /// Function that delivers a message to the receviver (DispatchMsg)
        /// </summary>
		public void DispatchMsg(GameEntity sender,GameEntity receiver, String msg){
			if(receiver == null){
				System.Console.Write("Receiver not found to deliver the message");
				return;
			}
			Telegram t = new Telegram(sender, receiver, msg);
            // just pass it as delivered.
			this.Discharge(receiver, t);
		}
	}
}
