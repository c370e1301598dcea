// Stands in for the Component Cloud server that 007_ComponentCloud calls over REST. It listens on
// the prefix given (e.g. http://127.0.0.1:8080/api/) and knows the users given as user:password.
// A sign-in with a known user's password gets a new token; a token stays valid until sign-out or
// until it has not been used for 30 minutes.
//   mono CloudServer.exe http://127.0.0.1:8080/api/ user:password [user:password ...]
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CloudServer
{
    public static class Program
    {
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromMinutes(30);
        private static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        private static readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

        public static void Main(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                string[] user = args[i].Split(new[] { ':' }, 2);
                Users[user[0]] = user[1];
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Listening on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string resource = context.Request.Url.AbsolutePath.TrimEnd('/');
            resource = resource.Substring(resource.LastIndexOf('/') + 1);
            string token = context.Request.Headers["Authorization"]?.Replace("Bearer ", string.Empty);
            Session session = null;
            if (token != null && Sessions.TryGetValue(token, out session) && DateTime.UtcNow - session.LastUse > TokenLifetime)
            {
                Sessions.Remove(token);
                session = null;
            }

            switch (context.Request.HttpMethod + " " + resource)
            {
                case "POST signin":
                    var credentials = (Credentials)new DataContractJsonSerializer(typeof(Credentials)).ReadObject(context.Request.InputStream);
                    string password;
                    if (credentials.Username == null || !Users.TryGetValue(credentials.Username, out password) || password != credentials.Password)
                    {
                        context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
                        return;
                    }

                    string newToken = Guid.NewGuid().ToString("N");
                    Sessions[newToken] = new Session { Username = credentials.Username, LastUse = DateTime.UtcNow };
                    Write(context.Response, newToken);
                    return;
                case "POST signout":
                case "GET session":
                    if (session == null)
                    {
                        context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
                        return;
                    }

                    session.LastUse = DateTime.UtcNow;
                    if (resource == "signout")
                    {
                        Sessions.Remove(token);
                    }

                    Write(context.Response, session.Username);
                    return;
                default:
                    context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                    return;
            }
        }

        private static void Write(HttpListenerResponse response, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            response.ContentType = "text/plain; charset=utf-8";
            response.OutputStream.Write(body, 0, body.Length);
        }

        private class Session
        {
            public string Username;
            public DateTime LastUse;
        }

        [DataContract]
        private class Credentials
        {
            [DataMember]
            public string Username { get; set; }

            [DataMember]
            public string Password { get; set; }
        }
    }
}
