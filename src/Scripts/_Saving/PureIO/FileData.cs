/*
 * Wraps one string so it can go through binary serialization, with GetObjectData and the matching
 * constructor writing and reading it under the name "data".
 */
using System;
using UnityEngine;

namespace Veltafen.SaveSystem.IO
{
    [Serializable]
    public class FileData : System.Runtime.Serialization.ISerializable {
        public FileData(string data) {
            this.data = data;
        }
        

        public FileData(System.Runtime.Serialization.SerializationInfo sInfo, System.Runtime.Serialization.StreamingContext contextArg)
        {
            // The name must match the one written in GetObjectData, or reading fails.
            data = (string)sInfo.GetValue("data", typeof(string));
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo sInfo, System.Runtime.Serialization.StreamingContext contextArg)
        {
            sInfo.AddValue("data", data);
        }

        public string data;

        public void printData() {
            Debug.Log("data - " + data);
        }
    }
}
