namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// A callback that receives the result of an API call.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// Invoked with the result when the pending API call completes.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
