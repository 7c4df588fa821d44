/*
 * Outcome of a post-game edit submission: a success flag and, on failure, a message for the user.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Models
{
    [DataContract]
    public class PostGameEditsResultModel
    {
        [DataMember(Name = "isSuccessful")]
        public bool IsSuccessful { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
