using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace CommandLine.Utility 
{ 
    /// <summary> 
    /// Arguments class 
    /// </summary> 
    public class Arguments 
    { 
        // Variables 
        private StringDictionary Parameters; 

        /// <summary> 
        /// Constructor 
        /// </summary> 
        /// <param name="Args">The args array.</param> 
        public Arguments(string[] Args) 
        { 
            Parameters = new StringDictionary(); 
            // Splits at most into three parts: a leading -, -- or / marks a switch; the first = or
            // : after it separates an inline value. A token with no switch mark is never split, so
            // a value such as C:\dir or http://host stays whole.
            Regex Spliter = new Regex(@"^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=:]*)[=:]", 
                RegexOptions.IgnoreCase|RegexOptions.Compiled); 

            // Strips one optional quote at each end, e.g. '"abc"' becomes 'abc'.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$", 
                RegexOptions.IgnoreCase|RegexOptions.Compiled); 

            string Parameter = null; 
            string[] Parts; 

            // Valid parameters forms: 
            // {-,/,--}param{ ,=,:}((",')value(",')) 
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--' 
            foreach(string Txt in Args) 
            { 
                // Look for new parameters (-,/ or --) and a 
                // possible enclosed value (=,:) 
                Parts = Spliter.Split(Txt,3); 

                // One part is a bare value, two parts a switch, three parts a switch with an
                // inline value.
                switch(Parts.Length){ 
                // Found a value (for the last parameter 
                // found (space separator)) 
                case 1: 
                    if(Parameter != null) 
                    { 
                        // The first occurrence wins; repeated switches are ignored.
                        if(!Parameters.ContainsKey(Parameter)) 
                        { 
                            Parts[0] = 
                                Remover.Replace(Parts[0], "$1"); 

                            Parameters.Add(Parameter, Parts[0]); 
                        } 
                        Parameter=null; 
                    } 
                    // else Error: no parameter waiting for a value (skipped) 
                    break; 

                // Found just a parameter 
                case 2: 
                    // The last parameter is still waiting. 
                    // With no value, set it to true. 
                    if(Parameter != null) 
                    { 
                        if(!Parameters.ContainsKey(Parameter)) { 
							// A switch followed by another switch is a flag stored as "true".
							Parameters.Add(Parameter, "true"); 
						}
                    } 
                    Parameter = Parts[1]; 
                    break; 

                // Parameter with enclosed value 
                case 3: 
                    // The last parameter is still waiting. 
                    // With no value, set it to true. 
                    if(Parameter != null) 
                    { 
                        if(!Parameters.ContainsKey(Parameter)) {
							Parameters.Add(Parameter, "true"); 
						}
                    } 

                    Parameter = Parts[1]; 

                    // Remove possible enclosing characters (",') 
                    if(!Parameters.ContainsKey(Parameter)) 
                    { 
                        Parts[2] = Remover.Replace(Parts[2], "$1"); 
                        Parameters.Add(Parameter, Parts[2]); 
                    } 

                    // An inline value completes the switch, so the next bare token is not taken as
                    // its value.
                    Parameter=null; 
                    break; 
                } 
            } 
            // In case a parameter is still waiting 
            if(Parameter != null) 
            { 
                // A trailing switch with no value becomes a "true" flag.
                if(!Parameters.ContainsKey(Parameter)) {
					Parameters.Add(Parameter, "true"); 
				}
            } 
        } 

        // Retrieve a parameter value if it exists 
        public string this [string Param] 
        { 
            get 
            { 
                // StringDictionary lower-cases keys, so lookups ignore case; "h" and "H" find the
                // same entry. A missing key gives null.
                return(Parameters[Param]); 
            } 
        } 
    } 
} 
