/*
 * Plain data types the SDK passes to listener callbacks: errors, users, payment results.
 */
namespace quicksdk
{
public class ErrorMsg
{
	public string errMsg;
}

public class UserInfo : ErrorMsg
{
	public string uid;
	public string userName;
	public string token;
}

public class PayResult
{
	public string orderId;
	public string cpOrderId;
	public string extraParam;
}

}
