// Stands in for the maker's framework PrineNex.Common (not available): writes resources as XML to a stream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;

namespace PrineNex.Common.Resources
{
    /// <summary>
    /// Collects resources and writes them on <see cref="Generate"/> (or Close) as
    /// &lt;resources&gt;&lt;data name="..." type="..."&gt;value&lt;/data&gt;...&lt;/resources&gt;; strings as text,
    /// byte arrays and other objects Base64-encoded (objects BinaryFormatter-serialized).
    /// </summary>
    public class XmlResourceWriter : IResourceWriter
    {
        private readonly List<KeyValuePair<string, object>> _resources = new List<KeyValuePair<string, object>>();
        private Stream _stream;
        private bool _generated;

        public XmlResourceWriter(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            _stream = stream;
        }

        public void AddResource(string name, string value)
        {
            Add(name, value);
        }

        public void AddResource(string name, object value)
        {
            Add(name, value);
        }

        public void AddResource(string name, byte[] value)
        {
            Add(name, value);
        }

        public void Generate()
        {
            if (_stream == null)
                throw new ObjectDisposedException(GetType().Name);
            if (_generated)
                throw new InvalidOperationException("The resources have already been written.");

            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (var writer = XmlWriter.Create(_stream, settings))
            {
                writer.WriteStartElement("resources");
                foreach (var resource in _resources)
                {
                    writer.WriteStartElement("data");
                    writer.WriteAttributeString("name", resource.Key);
                    if (resource.Value == null)
                    {
                        writer.WriteAttributeString("type", "null");
                    }
                    else if (resource.Value is string)
                    {
                        writer.WriteString((string)resource.Value);
                    }
                    else if (resource.Value is byte[])
                    {
                        writer.WriteAttributeString("type", "base64");
                        writer.WriteString(Convert.ToBase64String((byte[])resource.Value));
                    }
                    else
                    {
                        writer.WriteAttributeString("type", resource.Value.GetType().AssemblyQualifiedName);
                        writer.WriteString(Convert.ToBase64String(Utils.BinaryUtils.SerializeObject(resource.Value)));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            _stream.Flush();
            _generated = true;
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_stream == null)
                return;
            if (!_generated)
                Generate();
            _stream.Dispose();
            _stream = null;
        }

        private void Add(string name, object value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (_stream == null)
                throw new ObjectDisposedException(GetType().Name);
            _resources.Add(new KeyValuePair<string, object>(name, value));
        }
    }
}
