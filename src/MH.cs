namespace AssemblyCSharp
{
	/// <summary>
	/// A mail header: the mail's id, which RequestReadMail carries.
	/// </summary>
	public class MH
	{
		public int id;
	}
}
