/*
 * Reads a token response, mapping access_token, token_type and expires_in onto these properties.
 */
using Newtonsoft.Json;

namespace SolsaNo.DTO
{
	public class LoginResponseDTO
	{
		[JsonProperty("access_token")] public string AuthToken { get; set; }
		[JsonProperty("token_type")] public string TokenType { get; set; }
		[JsonProperty("expires_in")] public int ExpiresIn { get; set; }
	}
}
