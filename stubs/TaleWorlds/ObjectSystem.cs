// Stands in for the game's TaleWorlds.ObjectSystem: the game objects read from data XML files.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;

namespace TaleWorlds.ObjectSystem
{
    public abstract class MBObjectBase
    {
        public string StringId { get; internal set; }

        public string Name { get; internal set; }
    }

    public class MBObjectManager
    {
        public static MBObjectManager Instance { get; internal set; } = new MBObjectManager();

        private readonly List<MBObjectBase> objects = new List<MBObjectBase>();

        public T GetObject<T>(string id) where T : MBObjectBase
        {
            return objects.OfType<T>().FirstOrDefault(obj => obj.StringId == id);
        }

        // Reads a data file's Item and NPCCharacter elements into objects.
        internal void LoadXml(string path)
        {
            XElement root = XDocument.Load(path).Root;
            Load<ItemObject>(root, "Item");
            Load<CharacterObject>(root, "NPCCharacter");
        }

        private void Load<T>(XElement root, string elementName) where T : MBObjectBase, new()
        {
            foreach (XElement element in root.Elements(elementName))
            {
                // Only id and name are kept here, while the game's objects also read their other
                // fields from the XML.
                objects.Add(new T { StringId = (string)element.Attribute("id"), Name = (string)element.Attribute("name") });
            }
        }
    }
}
