/*
 * Profile that GoogleManager.OnAuthCompleted fills from the signed-in account; Picture is null
 * when the account has no photo.
 */
using System;

namespace FormsApp.Core.Social
{
    public class GoogleUser
    {
        public string UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public Uri Picture { get; set; }
    }
}
