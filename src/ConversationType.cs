/*
 * Conversation modes numbered 0 to 3; OnStart, at zero, is the default.
 */
using UnityEngine;

public enum ConversationType
{
	OnStart = 0,
	OnTrigger = 1,
	OnTmp = 2,
	Onload = 3,
}
