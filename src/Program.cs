/*
 * Fills in missing English translations: it reads a JSON file from a fixed relative path, replaces
 * empty or null string values held by a property with a title-cased phrase built from that
 * property's key, and writes the result back over the same file. Main runs load, modify and write
 * in that order. The recursive walk changes the parsed tree in place, so the object returned is
 * the same one that was parsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace translation_initializer
{
    class Program
    {
        static void Main(string[] args)
        {
		    string path = "../../assets/i18n/en-US.json";
    	
    	    string contents = LoadJsonFile(path);
    	
    	    JObject modifiedJsonContents = ModifyJsonContent(contents);
    	
    	    WriteJsonFile(modifiedJsonContents, path);
    	    
    	    return;
        }
    	
    	    static string LoadJsonFile(string path)
    	    {
    		    using (StreamReader r = new StreamReader(path))
                {
                    string json = r.ReadToEnd();
                    r.Close();
                    return json;
                }
    	    }
    	
            static JObject ModifyJsonContent(string json) {
                JObject jsonObject = JsonConvert.DeserializeObject<JObject>(json);
                var enumerator = jsonObject.GetEnumerator();
                
			    while (enumerator.MoveNext()) {
    				KeyValuePair<String, JToken> kvp = enumerator.Current;
    				
    				// Top-level plain values have no children, so an empty entry at the root is
    				// handed on through its property.
    				if (kvp.Value.HasValues) {
    					ModifyContentRecursive(kvp.Value.Children());
    				} else {
    					ModifyContentRecursive(kvp.Value.Parent.Children());
    				}
    			}
    		
    		    return jsonObject;
    	    }
    	
		    static void ModifyContentRecursive(JEnumerable<JToken> children) {
			    foreach (JToken child in children) {
				    if (child.HasValues) {
					    ModifyContentRecursive(child.Children());
				    } else  if (child is JValue && String.IsNullOrEmpty(child.Value<String>())) {
					    // Only values held by a named property are replaced; empty strings inside
					    // arrays have an array parent and are left as they are.
					    var parent = child.Parent as JProperty;
					    if (parent != null)
					    {
						    String key = parent.Name;

						    parent.Value = ConvertToValue(key);
					    }
				    }
			    }
		    }
		
		    static String ConvertToValue(string key) {
    			// Example: the key "save-as--draft" splits into save, as and draft, and becomes
    			// "Save As Draft". A key made only of hyphens yields an empty string.
    			String[] terms = key.Split('-', StringSplitOptions.RemoveEmptyEntries);
    			String value = "";
    			
    			foreach (String term in terms) {
    				String firstChar = term[0].ToString().ToUpper();
					value = value + (value == "" ? "" : " ") + firstChar + term.Substring(1);
    			}
    			
    			return value;
    		}
    	
    	    static Boolean WriteJsonFile(JObject json, string filePath) {
                // JObject.ToString() writes indented JSON, which replaces the file's earlier
                // contents. The method returns true whenever the write does not throw.
                File.WriteAllText(filePath, json.ToString());
    		    return true;
    	    }
    }
}
