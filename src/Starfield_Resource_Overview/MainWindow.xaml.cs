/*
 * Loads planets from a Planets.json file beside the executable into a grid, and narrows the grid
 * either by free-text tokens or by an occurrence-tier checkbox. Each Planet holds resource symbols
 * read from the JSON. On first read it resolves them into shared Resource objects from the static
 * resourceTemplates array, matched by exact symbol. The key-up handler splits the filter text into
 * tokens and keeps planets where every token hits a symbol, a resource name or a name alias from
 * conversionDictionary. The checkbox handlers all call FilterPlanets, which rebuilds the grid
 * source from the full planet list, so whichever filter ran last decides what the grid shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;

namespace PlanetElementDataGrid
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Row model for the grid: the constructor stores the names and raw symbols, and
        /// ResourceList derives Resource objects from those symbols when it is first read.
        /// </summary>
        public class Planet
        {
            public bool selected = false;
            public bool checkmarked = false;
            public string PlanetName { get; set; }
            public string SystemName { get; set; }
            public List<string> Resources { get; set; } = new List<string>();

            /// <summary>
            /// Backing cache for ResourceList. Null or empty counts as not yet built, so a planet
            /// whose symbols match no template rebuilds the same empty list on every read.
            /// </summary>
            private List<Resource> resourceList = null;
            public List<Resource> ResourceList
            {
                // Walks Resources in order and adds the first template whose symbol equals each
                // entry exactly, case included. Unknown symbols are dropped, and a repeated symbol
                // adds the same template twice. For example, Resources ["Fe", "fe", "Xx"] yields
                // one entry, the Iron template. Entries are the template objects themselves, so
                // changing one changes it for every planet that lists it.
                get
                {
                    if (resourceList == null || resourceList.Count == 0)
                    {
                        resourceList = new List<Resource>();

                        if (Resources != null)
                        {
                            foreach (string symbol in Resources)
                            {
                                Resource matchingResource = resourceTemplates.FirstOrDefault(t => t.symbol == symbol);

                                if (matchingResource != null)
                                {
                                    resourceList.Add(matchingResource);
                                }
                            }
                        }
                    }

                    return resourceList;
                }
                // An assigned non-empty list is returned as it is; assigning null or an empty list
                // makes the next read rebuild from Resources.
                set
                {
                    resourceList = value;
                }
            }

            /// <summary>
            /// Json.NET builds planets through this constructor because Planet has no parameterless
            /// one, matching JSON property names to the parameter names. A null symbols argument
            /// leaves Resources null, which ResourceList and ResourcesAsString both tolerate.
            /// </summary>
            public Planet(string systemName, string name, List<string> symbols)
            {
                this.PlanetName = name;
                this.SystemName = systemName;
                // Replaces the empty list from the property initializer, so Resources holds
                // exactly the list passed in, including null.
                this.Resources = symbols;
            }

            /// <summary>
            /// A null Resources list is joined as an empty string.
            /// </summary>
            public string ResourcesAsString { get { return string.Join(", ", Resources ?? new List<string>()); } }
        }

        public enum StateType
        {
            Gas,
            Liquid,
            Solid
        }
        /// <summary>
        /// None is the wildcard value in FilterPlanets; every entry in resourceTemplates is
        /// Inorganic.
        /// </summary>
        public enum ResourceType
        {
            None,
            Organic,
            Inorganic,
            Manufactured
        }
        /// <summary>
        /// None is the no-filter value returned by GetSelectedOccurrenceType when nothing is
        /// checked; no template in resourceTemplates is assigned None.
        /// </summary>
        public enum OccurrenceType
        {
            None,
            Common,
            Uncommon,
            Rare,
            Exotic,
            Unique
        }

        /// <summary>
        /// Fixed description of one kind of resource: display name, symbol, state, category,
        /// occurrence tier and two color strings, all set once by the constructor.
        /// </summary>
        public class Resource
        {
            public string name { get; set; }
            public string symbol { get; set; }
            private string foregroundColor;
            private string backgroundColor;
            public ResourceType resourceType { get; set; }
            public OccurrenceType occurrenceType { get; set; }
            public StateType stateType { get; set; }
            public string ForegroundColor
            {
                get { return foregroundColor; }
                set
                {
                    if (foregroundColor != value)
                    {
                        foregroundColor = value;
                    }
                }
            }

            public string BackgroundColor
            {
                get { return backgroundColor; }
                set
                {
                    if (backgroundColor != value)
                    {
                        backgroundColor = value;
                    }
                }
            }

            /// <summary>
            /// None, Common and any value outside the declared members give an empty string;
            /// Uncommon, Rare, Exotic and Unique all share one string.
            /// </summary>
            public string OccurrenceTypeCharacter
            {
                get
                {
                    switch (occurrenceType)
                    {
                        case OccurrenceType.None:
                            return "";
                        case OccurrenceType.Common:
                            return "";
                        case OccurrenceType.Uncommon:
                        case OccurrenceType.Rare:
                        case OccurrenceType.Exotic:
                        case OccurrenceType.Unique:
                            return " ";
                        default:
                            return "";
                    }
                }
            }

            /// <summary>
            /// None and Common give an empty string, and each higher tier gives its own hex color
            /// string. Only a value outside the declared members, such as a cast integer, reaches
            /// the "Transparent" default.
            /// </summary>
            public string OccurrenceTypeColor
            {
                get
                {
                    switch (occurrenceType)
                    {
                        case OccurrenceType.None:
                            return string.Empty;
                        case OccurrenceType.Common:
                            return string.Empty;
                        case OccurrenceType.Uncommon:
                            return "#47a2fc";
                        case OccurrenceType.Rare:
                            return "#a547fc";
                        case OccurrenceType.Exotic:
                            return "#fcf347";
                        case OccurrenceType.Unique:
                            return "#47fc65";
                        default:
                            return "Transparent";
                    }
                }
            }

            /// <summary>
            /// Writes the color backing fields directly rather than through the property setters.
            /// </summary>
            public Resource(string name, string symbol, StateType stateType, ResourceType resourceType, OccurrenceType occurrenceType, string foregroundColor, string backgroundColor)
            {
                this.name = name;
                this.symbol = symbol;
                this.stateType = stateType;
                this.resourceType = resourceType;
                this.occurrenceType = occurrenceType;
                this.foregroundColor = foregroundColor;
                this.backgroundColor = backgroundColor;
            }
        }

        /// <summary>
        /// Lookup table for ResourceList, searched by exact symbol with FirstOrDefault, so if two
        /// entries shared a symbol only the earlier one would be found. A planet's resource
        /// resolves only if Planets.json spells its symbol exactly as it appears here.
        /// </summary>
        public static Resource[] resourceTemplates = {
            new Resource("Aldumite", "Ad",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Unique, "#171717", "#b176fd"),
            new Resource("Alkanes", "HnCn",    StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#a04b53"),
            new Resource("Aluminium ", "Al",   StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#344944"),
            new Resource("Antimony", "Sb",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#222222", "#ddbe5b"),

            new Resource("Argon", "Ar",        StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#244C64"),
            new Resource("Benzene", "CsHn",    StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#2c6080"),
            new Resource("Beryllium", "Be",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#396763"),
            new Resource("Caelumite", "Ct",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#c0bab2", "#ff6000"),
            new Resource("Caesium", "Cs",      StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Exotic, "#242424", "#8983fe"),
            new Resource("Carboxylic Acids", "R-COC", StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Rare, "#c0bab2", "#3a7999"),
            new Resource("Chlorine", "Cl",     StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#414b57"),

            new Resource("Chlorosilanes", "SiH3Cl", StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Uncommon, "#D9D9DA", "#4c5c92"),
            new Resource("Cobalt", "Co",       StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#32588b"),
            new Resource("Copper", "Cu",       StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#285448"),
            new Resource("Dysprosium", "Dy",   StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#191919", "#73a2b7"),
            new Resource("Europium", "Eu",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#242424", "#9fcfcd"),
            new Resource("Fluorine", "F",      StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#2d7869"),
            new Resource("Gold", "Au",         StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#222222", "#c79c4e"),
            new Resource("Helium 3", "He-3",   StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Common, "#242424", "#60a154"),
            new Resource("Indicite", "Ie",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Unique, "#171717", "#bbfdfd"),
            new Resource("Ionic Liquids", "IL",StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Exotic, "#242424", "#4bd6b9"),
            new Resource("Iridium", "Ir",      StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#706e28"),
            new Resource("Iron", "Fe",         StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#763a39"),
            new Resource("Lead", "Pb",         StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#454f55"),
            new Resource("Lithium", "Li",      StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#222222", "#5974ca"),
            new Resource("Mercury", "Hg",      StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Rare, "#161616", "#ab9489"),
            new Resource("Neodymium", "Nd",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#242424", "#699998"),
            new Resource("Neon", "Ne",         StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Exotic, "#161616", "#2ba0bc"),
            new Resource("Nickel", "Ni",       StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#5f4520"),
            new Resource("Palladium", "Pd",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#161616", "#d7a13c"),
            new Resource("Platinum", "Pt",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#c0bab2", "#4770a7"),
            new Resource("Plutonium", "Pu",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#161616", "#b7b73e"),
            new Resource("Rothicite", "Rc",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Unique, "#151515", "#ff7759"),
            new Resource("Silver", "Ag",       StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#7e726e"),
            new Resource("Tantalum", "Ta",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#161616", "#bb5d60"),
            new Resource("Tasine", "Tsn",      StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Unique, "#171717", "#f9c806"),
            new Resource("Tetrafluorides", "xF4",StateType.Gas, ResourceType.Inorganic,  OccurrenceType.Rare, "#242424", "#359f8a"),

            new Resource("Titanium", "Ti",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#202020", "#678894"),
            new Resource("Tungsten", "W",      StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Uncommon, "#c0bab2", "#586b75"),
            new Resource("Uranium", "U",       StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Common, "#c0bab2", "#4a480e"),
            new Resource("Vanadium", "V",      StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Rare, "#161616", "#8e8d32"),
            new Resource("Veryl", "Vr",        StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Unique, "#171717", "#00c9dc"),
            new Resource("Vytinium", "Vy",     StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Unique, "#181818", "#e0e01c"),
            new Resource("Water", "H2O",       StateType.Liquid, ResourceType.Inorganic,  OccurrenceType.Common, "#242424", "#57938c"),
            new Resource("Xenon", "Xe",        StateType.Gas,    ResourceType.Inorganic,  OccurrenceType.Exotic, "#181818", "#8597fc"),
            new Resource("Ytterbium", "Yb",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Exotic, "#151515", "#d38167"),
            new Resource("Aqueous Hematite", "Aq",    StateType.Solid,  ResourceType.Inorganic,  OccurrenceType.Unique, "#c0bab2", "Black")
        };

        // Maps resource symbols to color names
        private static Dictionary<string, string> resourceSymbolToColor = new Dictionary<string, string>
        {
            { "Cu", "DarkRed" },
            { "Au", "DarkYellow" },
            { "He3", "NeonGreen" }
        };

        /// <summary>
        /// Full deserialized list. Both filters hand the grid a lazy query over it and never modify
        /// it, and an empty filter text restores it directly.
        /// </summary>
        List<Planet> planets = new List<Planet>();
        /// <summary>
        /// Keys are display names, including the trailing space after "Aluminium ", and values are
        /// symbols. Lookups against this dictionary ignore case.
        /// </summary>
        Dictionary<string, string> conversionDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Aldumite", "Ad" },
            { "Alkanes", "HnCn" },

            { "Aluminium ", "Al" },
            { "Antimony", "Sb" },
            { "Argon", "Ar" },
            { "Benzene", "CsHn" },
            { "Beryllium", "Be" },
            { "Caelumite", "Ct" },
            { "Caesium", "Cs" },

            { "Carboxylic Acids", "R-COC" },

            { "Chlorine", "Cl" },
            { "Chlorosilanes", "SiH3Cl" },

            { "Cobalt", "Co" },
            { "Copper", "Cu" },
            { "Dysprosium", "Dy" },
            { "Europium", "Eu" },
            { "Fluorine", "F" },
            { "Gold", "Au" },
            { "Helium 3", "He-3" },
            { "Indicite", "Ie" },

            { "Ionic Liquids", "IL" },

            { "Iridium", "Ir" },
            { "Iron", "Fe" },
            { "Lead", "Pb" },
            { "Lithium", "Li" },
            { "Mercury", "Hg" },
            { "Neodymium", "Nd" },
            { "Neon", "Ne" },
            { "Nickel", "Ni" },
            { "Palladium", "Pd" },
            { "Platinum", "Pt" },
            { "Plutonium", "Pu" },
            { "Rothicite", "Rc" },
            { "Silver", "Ag" },
            { "Tantalum", "Ta" },
            { "Tasine", "Tsn" },
            { "Tetrafluorides", "xF4" },
            { "Titanium", "Ti" },
            { "Tungsten", "W" },
            { "Uranium", "U" },
            { "Vanadium", "V" },
            { "Veryl", "Vr" },
            { "Vytinium", "Vy" },
            { "Water", "H2O" },
            { "Xenon", "Xe" },
            { "Ytterbium", "Yb" },
            { "Aqueous Hematite", "Aq" }

        };

        /// <summary>
        /// Reads Planets.json synchronously while the window is being constructed, so a missing or
        /// malformed file throws here, before the window can be shown.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            this.Width = 800;
            this.Height = 600;
            this.MinWidth = 550;
            this.MinHeight = 400;

            // BaseDirectory is the folder of the running executable, so the file is found whatever
            // the current working directory is.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            string filePath = Path.Combine(baseDirectory, "Planets.json");
            string jsonString = File.ReadAllText(filePath);


            // The JSON must be an array of planet objects for this to produce a List<Planet>.
            planets = JsonConvert.DeserializeObject<List<Planet>>(jsonString);
            planetDataGrid.ItemsSource = planets;
        }

        /// <summary>
        /// Runs on every key release. Tokens are lower-cased and duplicates removed, and a planet
        /// stays only if each token matches something. For "fe gold", a planet needs a symbol
        /// containing "fe" and also a resource that matches "gold".
        /// </summary>
        private void FilterTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Trimming before the empty check means input made only of spaces restores the full
            // list.
            string filterText = filterTextBox.Text.Trim().ToLower();

            if (string.IsNullOrEmpty(filterText))
            {
                planetDataGrid.ItemsSource = planets;
            }
            else
            {
                // Multi-word names split into separate tokens: "helium 3" becomes "helium" and
                // "3", each checked on its own, and "3" alone matches the symbol "He-3".
                IEnumerable<string> filterTokens = Regex.Split(filterText, @"\s+").Where(token => !string.IsNullOrWhiteSpace(token)).Distinct();
                // The query is lazy and WPF enumerates it when it reads ItemsSource, so the token
                // Where and Distinct rerun for each planet. A raw symbol that contains the token,
                // ignoring case, is tried first. Otherwise the resolved resources are tried, which
                // covers only symbols found in resourceTemplates.
                planetDataGrid.ItemsSource = planets.Where(planet =>
                    filterTokens.All(token =>
                        (planet.Resources != null && planet.Resources.Any(symbol =>
                            symbol.ToLower().Contains(token))) ||
                        (planet.ResourceList != null && planet.ResourceList.Any(resource =>
                        {
                            // Exact symbol match ignoring case, so "ag" matches Silver's "Ag".
                            bool isSymbolMatch = resource.symbol.Equals(token, StringComparison.OrdinalIgnoreCase);
                            // A name substring match needs a token of at least four characters:
                            // "gold" matches Gold by name, while "gol" does not.
                            bool isNameMatch = resource.name.ToLower().Contains(token) && token.Length > 3;
                            // The token is lower-cased, so the dictionary compares keys ignoring case.
                            bool isNameAliasMatch = conversionDictionary.TryGetValue(token, out string symbol) && resource.symbol.Equals(symbol, StringComparison.OrdinalIgnoreCase);

                            // Passing any one of the three tests is enough for a resource, and a
                            // token is satisfied as soon as any resource of the planet passes.
                            return isSymbolMatch || isNameMatch || isNameAliasMatch;
                        }))
                    )
                );
            }
        }

        /// <summary>
        /// Each of the four checkbox handlers only reruns FilterPlanets, which does not read the
        /// filter text box.
        /// </summary>
        private void ResourceType_Checked(object sender, RoutedEventArgs e)
        {
            FilterPlanets();
        }



        private void OccurrenceType_Checked(object sender, RoutedEventArgs e)
        {
            FilterPlanets();
        }

        private void ResourceType_Unchecked(object sender, RoutedEventArgs e)
        {
            FilterPlanets();
        }

        private void OccurrenceType_Unchecked(object sender, RoutedEventArgs e)
        {
            FilterPlanets();
        }

        /// <summary>
        /// Keeps planets with at least one resolved resource that passes both selected criteria,
        /// where None accepts anything. A planet whose symbols resolve to no template is hidden
        /// even when no box is checked, because Any over an empty list is false. For example, with
        /// Rare selected, a planet listing only "Fe" and "Cu", both Common, is hidden.
        /// </summary>
        private void FilterPlanets()
        {
            ResourceType selectedResourceType = GetSelectedResourceType();
            OccurrenceType selectedOccurrenceType = GetSelectedOccurrenceType();

            planetDataGrid.ItemsSource = planets.Where(planet =>
                planet.ResourceList.Any(resource =>
                    (selectedResourceType == ResourceType.None || resource.resourceType == selectedResourceType) &&
                    (selectedOccurrenceType == OccurrenceType.None || resource.occurrenceType == selectedOccurrenceType)
                )
            );
        }

        private ResourceType GetSelectedResourceType()
        {
            return ResourceType.None;
        }

        /// <summary>
        /// Returns the first checked box in the order Common, Uncommon, Rare, Exotic, Unique.
        /// Checking Rare and Exotic together therefore filters by Rare only. With none checked it
        /// returns None, which FilterPlanets treats as no occurrence filter.
        /// </summary>
        private OccurrenceType GetSelectedOccurrenceType()
        {
            // Determine the selected occurrence type based on the selected checkboxes

            if (checkBoxCommon.IsChecked == true)
                return OccurrenceType.Common;

            if (checkBoxUncommon.IsChecked == true)
                return OccurrenceType.Uncommon;

            if (checkBoxRare.IsChecked == true)
                return OccurrenceType.Rare;

            if (checkBoxExotic.IsChecked == true)
                return OccurrenceType.Exotic;

            if (checkBoxUnique.IsChecked == true)
                return OccurrenceType.Unique;

            return OccurrenceType.None;
        }

    }
}
