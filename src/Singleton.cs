/// <summary>
/// One shared instance per type, made on first use; GameUser derives from it, so GameUser.Instance
/// and Singleton&lt;GameUser&gt;.Instance are the same object.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get {
			if (_instance == null) {
				_instance = new T();
			}
			return _instance;
		}
	}
}
