/*
 * The addresses reported for a console on the gateway path, each as a "label: value" string.
 * ConsoleWindow falls back to them when Constants holds no local address; an empty value there
 * makes it ask the user to allow the firewall and accelerate again.
 */
namespace OSExtension
{
    public static class PcapController
    {
        public static string DefaultLOC { get; set; } = "LOC: ";

        public static string DefaultIP { get; set; } = "IP: ";

        public static string DefaultGatewayNFS { get; set; } = "Gateway: ";
    }
}
