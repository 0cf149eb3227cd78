/*
 * Disconnect error codes spaced ten apart from 10 to 40; zero has no name.
 */
using UnityEngine;

public enum E_DISCONNECTERR_PACKET
{
	SCI_NEW_LOGIN = 10,
	SCI_DUPLICATED_LOGIN = 20,
	SCI_DUPLICATED_CHECKIN = 30,
	SCI_SQL_CHARACTER_NOTEXIST = 40,
}
