/*
 * Loads the tutorial steps from the Data/manual text asset and serves them by id. LoadManager
 * parses the XML and keeps each step element found under a top-level manual element. It builds one
 * ManualStep per step from the id, text and action attributes and an optional comment child.
 * ManualStep stores these values as read, and only GetText passes its value through Localization.
 */
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
    public class ManualStep
    {
        string id;
        string text;
        string action;
        string comment;

        public ManualStep(string id, string text, string action, string comment)
        {
            this.id = id;
            this.text = text;
            this.action = action;
            this.comment = comment;
        }

        public string GetId()
        {
            return this.id;
        }

        public string GetText()
        {
            // The stored text is a localization key, looked up again on every call.
            return Localization.GetText(this.text);
        }

        public string GetAction()
        {
            return this.action;
        }

        public string GetComment()
        {
            return this.comment;
        }
    }

    public class ManualResourceDataManager
    {
        List<ManualStep> steps;

        public ManualResourceDataManager(List<ManualStep> steps)
        {
            this.steps = steps;
        }

        public List<ManualStep> GetSteps()
        {
            return steps;
        }
        public ManualStep GetStep(string id)
        {
            // This is a linear search: with duplicate ids the first loaded step wins, and an
            // unknown id gives null.
            return steps.Where(s => s.GetId() == id).FirstOrDefault();
        }

        public static ManualResourceDataManager LoadManager()
        {
            var steps = new List<ManualStep>();
            var resource = Resources.Load("Data/manual", typeof(TextAsset)) as TextAsset;
            var xml = new XmlDocument();
            // With no resolver set, external entities and DTDs are not fetched while parsing.
            xml.XmlResolver = null;
            // If the asset is absent, resource is null and this line throws.
            xml.LoadXml(resource.text);
            // Only direct step children of a root-level manual element are read; all other nodes
            // are ignored.
            foreach(XmlNode child in xml.ChildNodes)
            {
                if (child.Name == "manual")
                {
                    foreach(XmlNode node in child.ChildNodes)
                    {
                        if (node.Name == "step")
                        {
                            var id = node.GetStringAttribute("id");
                            var text = node.GetStringAttribute("text");
                            var action = node.GetStringAttribute("action");
                            var comment = string.Empty;

                            foreach(XmlNode ch in node.ChildNodes)
                            {
                                // With several comment children the last one's text is kept; with
                                // none, the comment stays empty.
                                if (ch.Name == "comment")
                                {
                                    comment = ch.InnerText;
                                }
                            }

                            steps.Add(new ManualStep(id, text, action, comment));
                        }
                    }
                }
            }

            return new ManualResourceDataManager(steps);
        }
    }
}
