/*
 * Serializes a list of graphic objects as a container element that holds one objects list built by
 * BaseGO.getXmlNodeObjectList.
 */
using System.Collections.Generic;
using System.Xml;

namespace ExPrD.GObjects
{
    class ContainerGO
    {
        public List<BaseGO> Objects { get; set; } = new List<BaseGO>();

        internal XmlNode GetXmlNode(XmlDocument xml)
        {
            XmlNode nodeContainer = xml.CreateElement("container");
            nodeContainer.AppendChild(BaseGO.getXmlNodeObjectList(xml, Objects));

            return nodeContainer;
        }

    }
}
