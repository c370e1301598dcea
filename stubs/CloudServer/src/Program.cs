// Stands in for the Component Cloud server that ComponentCloud calls over REST, and for the
// luminaire API that DatabaseHandler's LuminaireApiHandler calls. It listens on the prefix given (e.g.
// http://127.0.0.1:8080/api/) and knows the users given as user:password.
// A sign-in with a known user's password gets a new token; a token stays valid until sign-out or
// until it has not been used for 30 minutes.
// GET luminaires?numberOfItems=N&startIndex=S answers from its table of luminaire types (one
// "name;version" a line, from luminaires.txt beside it or the file after --luminaires) the types
// from index S on, at most N, with TotalItems the number of types from S on and LastItemIndex the
// index after the last one sent.
//   mono CloudServer.exe http://127.0.0.1:8080/api/ [--luminaires FILE] [user:password ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace CloudServer
{
    public static class Program
    {
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromMinutes(30);
        private static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        private static readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

        private static List<Luminaire> Luminaires = new List<Luminaire>();

        public static void Main(string[] args)
        {
            Start(args).Join();
        }

        /// <summary>
        /// Listens once this returns; the requests are answered on the thread returned.
        /// </summary>
        public static Thread Start(string[] args)
        {
            string luminaires = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "luminaires.txt");
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--luminaires")
                {
                    luminaires = args[++i];
                    continue;
                }

                string[] user = args[i].Split(new[] { ':' }, 2);
                Users[user[0]] = user[1];
            }

            Luminaires = File.ReadAllLines(luminaires).Where(line => line.Length > 0)
                .Select(line => line.Split(';')).Select(type => new Luminaire { Name = type[0], Version = type[1] }).ToList();
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Listening on " + args[0]);
            var thread = new Thread(() =>
            {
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
            }) { IsBackground = true };
            thread.Start();
            return thread;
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
                case "GET luminaires":
                    uint numberOfItems, startIndex;
                    if (!uint.TryParse(context.Request.QueryString["numberOfItems"], out numberOfItems)
                        || !uint.TryParse(context.Request.QueryString["startIndex"], out startIndex))
                    {
                        context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                        return;
                    }

                    List<Luminaire> rest = Luminaires.Skip((int)Math.Min(startIndex, int.MaxValue)).ToList();
                    var page = new LuminairePage { LuminaireTypes = rest.Take((int)Math.Min(numberOfItems, int.MaxValue)).ToList(), TotalItems = rest.Count };
                    page.LastItemIndex = startIndex + (uint)page.LuminaireTypes.Count;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    new DataContractJsonSerializer(typeof(LuminairePage)).WriteObject(context.Response.OutputStream, page);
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

        [DataContract]
        private class Luminaire
        {
            [DataMember]
            public string Name { get; set; }

            [DataMember]
            public string Version { get; set; }
        }

        [DataContract]
        private class LuminairePage
        {
            [DataMember]
            public List<Luminaire> LuminaireTypes { get; set; }

            [DataMember]
            public int TotalItems { get; set; }

            [DataMember]
            public uint LastItemIndex { get; set; }
        }
    }
}
