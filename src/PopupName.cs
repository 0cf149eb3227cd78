/// <summary>
/// Popup identifiers; None is 4, not 0, so default(PopupName) is Store.
/// </summary>
public enum PopupName
{
	Store = 0,
	Inventory = 1,
	CharacterView = 2,
	Epilogue = 3,
	None = 4
}
