/// <summary>
/// One shared instance of T for the program's life.
/// </summary>
public class Singleton<T> where T : new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}
