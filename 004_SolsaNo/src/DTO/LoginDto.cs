/*
 * Login form fields, sent as username, password and a fixed grant_type of password.
 */
using Newtonsoft.Json;
using Refit;

namespace SolsaNo.DTO
{
	public class LoginDto
	{
		[AliasAs("username")] public string Email { get; set; }
		[AliasAs("password")] public string Password { get; set; }
		[AliasAs("grant_type")] public string GrantType => "password";
	}
}
