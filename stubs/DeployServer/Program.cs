// Stand-in for the deployment server that DeployControlViewModel posts a project's .wldep to: an
// HTTP listener on 127.0.0.1 that takes a Basic-auth POST and keeps the file, and refuses wrong
// credentials with 401.
//   dotnet run --project stubs/DeployServer -- <port> <user> <password> <folder>
// The app's deploy URL is then http://127.0.0.1:<port>/ with that user and password.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DeployServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string expected = Convert.ToBase64String(Encoding.UTF8.GetBytes(
                (args.Length > 1 ? args[1] : "admin") + ":" + (args.Length > 2 ? args[2] : "admin")));
            string folder = args.Length > 3 ? args[3] : Path.Combine(Path.GetTempPath(), "deployments");
            Directory.CreateDirectory(folder);

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Deployments at http://127.0.0.1:{port}/ are kept in {folder}");
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                var authorization = request.Headers["Authorization"];
                if (request.HttpMethod != "POST")
                {
                    context.Response.StatusCode = 405;
                }
                else if (authorization != "Basic " + expected)
                {
                    context.Response.StatusCode = 401;
                }
                else
                {
                    var path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".wldep");
                    using (var file = File.Create(path))
                    {
                        request.InputStream.CopyTo(file);
                    }
                    Console.WriteLine("Kept " + path);
                    context.Response.StatusCode = 200;
                }
                context.Response.Close();
            }
        }
    }
}
