/*
 * Carries a list of CreateChannel entries, which starts null until assigned.
 */
using MMO;
using System.Collections.Generic;

public class ChatServerStatus
{
	public List<CreateChannel> channels;
}
