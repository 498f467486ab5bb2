namespace WELSAVEL.Constant
{
	public class JCConstant
	{
		/// <summary>
		/// 视频播放成功 (the bridge's success code, as in handleResult: 1 成功 0 失败)
		/// </summary>
		public const string CALLBACKVEDIO_SUCC = "1";
	}
}
