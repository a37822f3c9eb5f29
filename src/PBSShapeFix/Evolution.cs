/*
 * Holds one evolution entry as three strings, which WorkForm parses from and writes back to a
 * species' Evolutions line.
 */
namespace PBSShapeFix
{
    public class Evolution
    {
        public string Method { get; set; } = null;

        public string Species { get; set; } = null;

        public string Parameter { get; set; } = null;

        /// <summary>
        /// Takes Method before Species, so callers holding Species,Method,Parameter triples must
        /// reorder the arguments.
        /// </summary>
        public Evolution(string Method, string Species, string Parameter)
        {
            this.Method = Method;
            this.Species = Species;
            this.Parameter = Parameter;
        }

        public string Display
        {
            get => string.Format("{0} {1} {2}", Species, Method, Parameter);
        }
    }
}
