// 替身（stubs/）：VALRELIO 运行时的数据存储，见 ServiceFactory.cs。
// Stand-in for the VALRELIO runtime's store: entity sets kept in one XML file.
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace VALRELIO.Runtime.Biz.Service
{
    /// <summary>
    /// XML 数据文件：每个实体集为根下的一个 ArrayOf实体名 元素
    /// </summary>
    public class XmlEntityStore
    {
        private readonly string _path;
        private readonly XDocument _document;

        public XmlEntityStore(string path)
        {
            _path = path;
            _document = XDocument.Load(path);
        }

        private static string SetName<T>()
        {
            return "ArrayOf" + typeof(T).Name;
        }

        /// <summary>
        /// 读取实体集
        /// </summary>
        public List<T> Load<T>()
        {
            XElement set = _document.Root.Element(SetName<T>());
            if (set == null)
            {
                return new List<T>();
            }
            using (XmlReader reader = set.CreateReader())
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
            }
        }

        /// <summary>
        /// 替换实体集并写回文件
        /// </summary>
        public void Save<T>(List<T> entities)
        {
            XDocument set = new XDocument();
            using (XmlWriter writer = set.CreateWriter())
            {
                new XmlSerializer(typeof(List<T>)).Serialize(writer, entities);
            }
            _document.Root.Elements(SetName<T>()).Remove();
            _document.Root.Add(set.Root);
            _document.Save(_path);
        }
    }
}
