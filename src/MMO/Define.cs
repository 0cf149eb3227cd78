namespace MMO
{
	/// <summary>
	/// Fixed sizes the client and server share: a hero has three normal skill slots, as
	/// UI_SkillManagement.MAX_SKILLSLOT_COUNT.
	/// </summary>
	public static class Define
	{
		public const int MAX_HEROSKILL_SLOT_NORMAL = 3;
	}
}
