/*
 * Profile that FacebookManager.OnCompleted fills from the graph reply; Picture holds the image URL
 * as text.
 */
namespace FormsApp.Core.Social
{
    public class FacebookUser
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Picture { get; set; }
    }
}
