/*
 * Names for the SDK types and load results that GameManager uses: the values MotionSdkLib and
 * MotionSdkLoader already define.
 */
namespace IxdaLix
{
	public static class MotionClientType
	{
		public const int SYRIRA = MotionSdkLib.SDKTYPE_SYRIRA;
		public const int MOTION_VR = MotionSdkLib.SDKTYPE_MOTIONVR;
	}

	public static class MotionSdkResultCode
	{
		public const int SUCCESS_LOAD_SDK = MotionSdkLoader.SUCCESS;
		public const int NETWORK = MotionSdkLoader.ERROR_NEED_INTERNET;
		public const int NOT_SUPPORT_MOBILE_TYPE = MotionSdkLoader.ERROR_NOTSUPPORT_DEVICE;
	}
}
