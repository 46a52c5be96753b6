// Stand-in for the mobile plugin's SA.Common.Pattern.Singleton and SA.Common.Models.Result.
namespace SA.Common.Pattern
{
	/// <summary>One instance a type, made on first use.</summary>
	public abstract class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance => instance ??= new T();
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		public Result(bool succeeded) { IsSucceeded = succeeded; }
		public bool IsSucceeded { get; }
	}
}
