/*
 * Stores a journal entry's id, text and texture path; the texture is loaded through
 * Utils.LoadTexture the first time it is requested.
 */
using UnityEngine;

namespace Veltafen.Quests
{
    public class JournalEntry : IJournalEntry
    {
        string id;
        string text;
        string texturePath;

        Texture2D texture;

        public JournalEntry( string id, string txt, string tPath )
        {
            this.id = id;
            this.text = txt;
            this.texturePath = tPath;
        }

        public string GetId()
        {
            return this.id;
        }

        public string GetText()
        {
            return this.text;
        }

        public Texture2D GetTexture()
        {
            // The loaded texture is cached; while the load leaves it null, each call tries again.
            if ( this.texture == null )
            {
                Utils.LoadTexture( ref this.texture, this.texturePath );
            }
            return this.texture;
        }
    }

}
