/*
 * Carries a player's account details. Newtonsoft.Json reads WalletAddress from the JSON key
 * wallet_address, and the other properties bind by their own names.
 */
using System;
using Newtonsoft.Json;

namespace Mythic.Repo.Api.Common.Data
{
    public class PlayerDataFromMythicAccount
    {
        public String AccountId { get; set; }
        public String Email { get; set; }
        public String Nickname { get; set; }

        [JsonProperty(PropertyName = "wallet_address")]
        public String WalletAddress { get; set; }
        public String BirthDate { get; set; }
        public String Country { get; set; }
    }
}
