/*
 * Holds one web-cam settings record for COM callers; Get returns it and Set replaces it whole. The
 * constructor appends placeholder text to ServerName and DefWebCamName, so a new instance carries
 * these default names until Set is called.
 */
using System;
using System.Runtime.InteropServices;
using Obrotro.RedirectionManager.COM;

namespace Obrotro.RedirectionManager.Manager.WC
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [Guid("829C4FE4-A7F1-4973-BAE1-4F0C5D54CC12")]
    public class WCSettings : IWCSettings
    {
        private WCSettingsData _data;

        public WCSettings()
        {
            //provide dummy default values
            _data.ServerName += "default servername during construction";
            _data.DefWebCamName += "default web cam during construction";
        }

        public WCSettingsData Get()
        {
            return this._data;
        }

        public void Set(WCSettingsData data)
        {
            this._data = data;
        }

    }
}
