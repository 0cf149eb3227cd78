/*
 * Declares two parameterless void callback delegate types, named for cancel and confirm clicks.
 */
namespace UICommonEvent
{
    public delegate void OnClickCancel();
    public delegate void OnClickConfirm();
}
