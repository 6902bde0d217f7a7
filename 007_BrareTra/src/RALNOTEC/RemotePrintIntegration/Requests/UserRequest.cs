/*
 * Wraps user lookup, listing, creation, update and deletion as HTTP calls inherited from
 * BaseRequest. Each method fills the Url format string with the token, plus an email where one is
 * given, sends the request, and turns the reply into a User, a list, a bool or an ApiResponse. Url
 * has to hold the placeholders each call expects.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
public class UserRequest : BaseRequest
{
  public string Serialize()
  {
    // Reference loops are skipped so that a self-referencing graph does not throw. The JSON is
    // then encoded with GuidB62.
    string str = JsonConvert.SerializeObject((object) this, new JsonSerializerSettings()
    {
      ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    });
    return str != null ? GuidB62.Encode(str) : (string) null;
  }

  public async Task<bool> UserExistsAsync(string token, string email)
  {
    return await this.GetUserAsync(token, email) != null;
  }

  public async Task<User> GetUserAsync(string token, string email)
  {
    // Url is a format string: {0} takes the token and {1} takes the email.
    string uri = string.Format(this.Url, (object) token, (object) email);
    byte[] bytesAsync = await this.ClientSendGetByteAsync(uri);
    // An empty body means no user was returned and yields null, which UserExistsAsync reads as
    // false.
    return bytesAsync.Length == 0 ? (User) null : JsonConvert.DeserializeObject<User>(Encoding.UTF8.GetString(bytesAsync));
  }

  public async Task<List<User>> GetUsersAsync(string token)
  {
    string uri = string.Format(this.Url, (object) token);
    byte[] bytes = await this.ClientSendGetByteAsync(uri);
    return bytes.Length == 0 ? (List<User>) null : JsonConvert.DeserializeObject<List<User>>(Encoding.UTF8.GetString(bytes));
  }

  public async Task<ApiResponse<bool>> AddUserAsync(string token, User user)
  {
    // The call's result is serialized and then deserialized to reshape it into ApiResponse<bool>.
    return JsonConvert.DeserializeObject<ApiResponse<bool>>(JsonConvert.SerializeObject((object) await this.ClientSendPostWithByteResponseAsync(string.Format(this.Url, (object) token), user)));
  }

  public async Task<ApiResponse<string[]>> AddMultipleUsersAsync(string token, List<User> users)
  {
    return JsonConvert.DeserializeObject<ApiResponse<string[]>>(JsonConvert.SerializeObject((object) await this.ClientSendPostWithByteResponseAsync(string.Format(this.Url, (object) token), users)));
  }

  public async Task<bool> UpdateUserAsync(string token, User updatedUser)
  {
    // Success is judged only by CheckStatus, and no body is read.
    return this.CheckStatus(await this.ClientSendPut(string.Format(this.Url, (object) token), updatedUser));
  }

  public async Task<ApiResponse<string[]>> DeleteUserAsync(string token, string userEmail)
  {
    return JsonConvert.DeserializeObject<ApiResponse<string[]>>(JsonConvert.SerializeObject((object) await this.ClientSendDeleteAsync(string.Format(this.Url, (object) token, (object) userEmail))));
  }

  public async Task<ApiResponse<string[]>> DeleteMultipleUsersAsync(
    string token,
    List<string> usersEmail)
  {
    // Deleting several users uses POST with the list of emails as the body, not DELETE.
    return JsonConvert.DeserializeObject<ApiResponse<string[]>>(JsonConvert.SerializeObject((object) await this.ClientSendPostMethodAsync(string.Format(this.Url, (object) token), (object) usersEmail)));
  }

  public override string ToString() => this.Serialize();
}
}
