// Stand-in for the newsletter server (EmailController's e-mail sign-up service): a small HTTP server on 127.0.0.1 that keeps registrations in memory and sends no mail; the code it would mail is kept for LastCode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class NewsletterServer
    {
        // The request actions by number, in the order of MKShared.RequestAction (the number the game sends).
        private const int RegisterNewUser = 0;
        private const int SendVerificationEmail = 1;
        private const int ValidateEmail = 2;
        private const int SubscribeUser = 3;
        private const int ValidationStatus = 4;
        private const int RegistrationStatus = 5;
        private const int MailChimpRegistrationCheck = 6;

        private static readonly string[] actionNames =
        {
            "RegisterNewUser", "SendVerificationEmail", "ValidateEmail", "SubscribeUser",
            "ValidationStatus", "RegistrationStatus", "MailChimpRegistrationCheck"
        };

        private static readonly object gate = new object();
        private static readonly HashSet<string> registered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<string> validated = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<string> subscribed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static Random random = new Random(20);
        private static HttpListener listener;
        private static string baseUrl;

        /// <summary>
        /// Starts the server once (later calls reuse it) and redirects each given URL (the game's
        /// EmailController.BaseUrl, ...) to it through StandIn.Web.Redirect. Returns the server's address.
        /// </summary>
        public static string Start(params string[] redirectFrom)
        {
            lock (gate)
            {
                if (listener == null)
                    Listen();
                foreach (string from in redirectFrom ?? new string[0])
                    Web.Redirect(from, baseUrl);
                return baseUrl;
            }
        }

        /// <summary>Forgets every registration, code and subscription.</summary>
        public static void Reset()
        {
            lock (gate)
            {
                registered.Clear();
                validated.Clear();
                subscribed.Clear();
                codes.Clear();
                random = new Random(20);
            }
        }

        /// <summary>The code last "mailed" to this address, or null when none was sent.</summary>
        public static string LastCode(string email)
        {
            lock (gate)
            {
                string code;
                return email != null && codes.TryGetValue(email, out code) ? code : null;
            }
        }

        public static bool IsSubscribed(string email) { lock (gate) return email != null && subscribed.Contains(email); }

        /// <summary>
        /// Answers one request body (the MKNetMessage JSON) with the reply text EmailController parses:
        /// an int, or "true"/"false". Null when the body is not a request.
        /// </summary>
        public static string Answer(string json)
        {
            JToken body;
            try
            {
                body = JObject.Parse(json)["body"];
            }
            catch (Exception)
            {
                return null;
            }
            if (body == null || body.Type != JTokenType.Object)
                return null;
            int action = ReadAction(body["Action"]);
            string email = (string)body["Email"];
            string code = (string)body["Code"];
            if (action < 0 || string.IsNullOrEmpty(email))
                return null;

            lock (gate)
            {
                switch (action)
                {
                    case RegisterNewUser:
                        // 1 a new registration, 2 already registered, 0 not an address.
                        if (!email.Contains("@"))
                            return "0";
                        return registered.Add(email) ? "1" : "2";
                    case SendVerificationEmail:
                        if (!registered.Contains(email))
                            return "false";
                        // The real service would mail this code. Here the code comes from a Random
                        // seeded with 20, so the same codes come back in the same order on every
                        // run and after each Reset.
                        codes[email] = random.Next(100000, 1000000).ToString();
                        // The mail that would go out, where someone at the host can read it.
                        Console.WriteLine("[NewsletterServer] verification code for " + email + ": " + codes[email]);
                        return "true";
                    case ValidateEmail:
                        string sent;
                        if (code == null || !codes.TryGetValue(email, out sent) || sent != code.Trim())
                            return "false";
                        validated.Add(email);
                        return "true";
                    case SubscribeUser:
                        subscribed.Add(email);
                        return "true";
                    case ValidationStatus:
                        return validated.Contains(email) ? "true" : "false";
                    case RegistrationStatus:
                        return registered.Contains(email) ? "true" : "false";
                    case MailChimpRegistrationCheck:
                        // 1 already signed up, 0 free to go on.
                        return subscribed.Contains(email) ? "1" : "0";
                }
            }
            return null;
        }

        private static int ReadAction(JToken token)
        {
            if (token == null)
                return -1;
            if (token.Type == JTokenType.Integer)
                return (int)token;
            return Array.IndexOf(actionNames, (string)token);
        }

        private static void Listen()
        {
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    http.Start();
                }
                catch (HttpListenerException)
                {
                    http.Close();
                    if (attempt >= 5)
                        throw;
                    continue;
                }
                listener = http;
                baseUrl = "http://127.0.0.1:" + port;
                var thread = new Thread(() => Serve(http)) { IsBackground = true, Name = "NewsletterServer" };
                thread.Start();
                return;
            }
        }

        private static void Serve(HttpListener http)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    string json;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        json = reader.ReadToEnd();
                    string reply = context.Request.HttpMethod == "POST" ? Answer(json) : null;
                    context.Response.StatusCode = reply == null ? 400 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "false");
                    context.Response.ContentType = "text/plain";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }
    }
}
