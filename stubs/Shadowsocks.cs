/*
 * Stand-in for the shadowsocks local proxy that WebHook drives (its controller, configuration
 * model and PAC rule builder). The proxy itself, with its ciphers and plugins, is not rebuilt:
 * Start keeps the configuration, rules and header it is given and Stop drops them, so that
 * WebHook's start and stop run through.
 */
using System.Collections.Generic;
using shadowsocks_cssharp;
using Shadowsocks.Model;

namespace Shadowsocks.Model
{
    public class Server
    {
        public string server;
        public int server_port;
        public string method;
        public string password;
        public string plugin;
        public string plugin_opts;
    }

    public class Configuration
    {
        public bool global;
        public bool enabled;
        public List<Server> configs;
        public int localPort;
        public bool isVerboseLogging;
    }
}

namespace Shadowsocks.Controller
{
    public class ShadowsocksController
    {
        public Configuration Configuration { get; private set; }

        public Pacbuilder Pac { get; private set; }

        public string Head { get; private set; }

        public void Start(Configuration configuration, Pacbuilder pac, string head)
        {
            Configuration = configuration;
            Pac = pac;
            Head = head;
        }

        public void Stop()
        {
            Configuration = null;
            Pac = null;
            Head = null;
        }
    }
}

namespace shadowsocks_cssharp
{
    public class Pacbuilder
    {
        public List<string> Rules { get; private set; } = new List<string>();

        public void SetRuler(List<string> rules)
        {
            Rules = rules;
        }
    }
}
