namespace GalmeVia
{
	/// <summary>
	/// The number at the head of a native reply: one for each request whose answer comes back.
	/// </summary>
	public enum NativeMessageType
	{
		TakePhoto = 1,
		LoginWeChat,
		PayWeChat,
		Share,
		SubscribeMessage,
		QrcodeLogin,
		ShowPayView,
	}

	/// <summary>
	/// What PhotoService.takePhoto is asked for.
	/// </summary>
	public static class TakePhotoType
	{
		public const string TakePhoto = "TakePhoto";
		public const string SelectFromPhone = "SelectFromPhone";
	}
}
