namespace TaltaDex
{
	/// <summary>
	/// The account handed back by a social login (ISocialServices callbacks).
	/// </summary>
	public class SKLoginResult
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string Token { get; set; }
	}
}
