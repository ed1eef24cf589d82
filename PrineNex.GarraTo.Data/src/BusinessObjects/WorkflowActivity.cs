/*
 * Keeps a workflow definition as compressed bytes in WorkflowData and exposes it as text through
 * WorkflowXaml. Reading WorkflowXaml decompresses the bytes, decodes them as UTF-8 and caches the
 * string. Writing it encodes and compresses the text back into WorkflowData. Init subscribes a
 * handler that drops the cache whenever WorkflowData changes, so the next read rebuilds it.
 */
#region

using System;
using System.IO;
using System.Text;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Utils;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class WorkflowActivity
    {
        private string _workflowXaml;
        private Exception _error;



        protected override void Init()
        {
            base.Init();

            // Without this subscription, the cached text would go stale after WorkflowData is
            // replaced.
            PropertyValueChanged += WorkflowActivity_PropertyValueChanged;
        }

        private void WorkflowActivity_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName == WORKFLOWDATA_PROPERTYNAME)
                _workflowXaml = null;
        }

        public void LoadFromFile(string fileName)
        {
            using (var fs = File.OpenRead(fileName))
            {
                // Copies the file's bytes unchanged, without the compression that the other
                // loaders apply.
                WorkflowData = new byte[fs.Length];
                fs.Read(WorkflowData, 0, (int) fs.Length);
            }
        }

        public bool LoadFromEmbeddedResource(Type type, string resourceName)
        {
            var bytes = BinaryUtils.GetEmbeddedResource(type, resourceName);
            // A missing or empty resource returns false and leaves every property untouched.
            if (bytes != null && bytes.Length > 0)
            {
                WorkflowData = BinaryUtils.CompressArray(bytes);
                RunOnStartup = true;
                IsClientActivity = true;
                IsChildActivity = false;
                Enabled = true;
                return true;
            }

            return false;
        }

        public Exception Error
        {
            get { return _error; }
        }

        public string WorkflowXaml
        {
            get
            {
                if (_workflowXaml == null)
                {
                    var bytes = BinaryUtils.DecompressArray(WorkflowData);
                    _workflowXaml = Encoding.UTF8.GetString(bytes);
                }

                return _workflowXaml;
            }
            set
            {
                _workflowXaml = value;
                var bytes = Encoding.UTF8.GetBytes(value);
                WorkflowData = BinaryUtils.CompressArray(bytes);
            }
        }

        public void SetError(Exception error)
        {
            _error = error;
        }
    }
}
