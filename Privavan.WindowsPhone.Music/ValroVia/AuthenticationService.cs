/*
 * Defines the login parameters and the client for the authentication endpoint.
 * AuthenticationServiceParameters stores the user name and password under Constants keys,
 * alongside the partner token and output type that the base constructor adds.
 * AuthenticationService turns the response text into an AuthenticationToken.
 */
using System;
using System.Xml.Serialization;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    public class AuthenticationServiceParameters : ServiceParameters
    {
        public AuthenticationServiceParameters() { }
        public string UserName 
        {
            get
            {
                return GetParameter(Constants.UserName);
            }
            set
            {
                SetParameter(Constants.UserName, value);
            }
        }

        public string Password
        {
            get
            {
                return GetParameter(Constants.Password);
            }
            set
            {
                SetParameter(Constants.Password, value);
            }
        }        
    }

    public class AuthenticationService : BaseDataService<AuthenticationOperations>
    {
        protected override object DeserializeResult(string result)
        {
            // An empty or null response is not treated as an exception: it becomes a token with
            // Failed status, so callers check Status.
            if (!String.IsNullOrEmpty(result))
                return ViewModelSerializerFactory.Instance.Deserialize<AuthenticationToken>(result);
            else
            {
                return new AuthenticationToken
                    {
                        Status = AuthenticationStatus.Failed
                    };
            }
        }

        protected override string BaseUrl
        {
            get { return "https://shop.valrovia.com/api/v1/"; }
        }
    }
}
