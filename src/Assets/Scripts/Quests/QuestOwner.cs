/*
 * Quest owner with a name and two portrait textures, one for normal mode and one for nightmare
 * mode; their paths come from owner data looked up by id at construction. GetTexture picks the
 * texture that matches the current game mode and loads it on first use, caching it afterwards.
 */
using UnityEngine;

namespace Veltafen.Quests
{
    public class QuestOwner : INamedTexture
    {
        string id;
        string textureNormalPath;
        string textureNightmarePath;
        string name;

        Texture2D textureNormal;
        Texture2D textureNightmare;

        public QuestOwner( string id )
        {
            this.id = id;
            // The owner data is dereferenced without a check, so an id with no owner entry throws
            // a NullReferenceException here.
            DataResources.OwnerData data = DataResources.Res.GetQuestInfoResourceManager().GetOwner( id );
            this.textureNormalPath = data.GetTextureNormalPath();
            this.textureNightmarePath = data.GetTextureNightmarePath();
            this.name = data.GetName();
        }

        public string GetId()
        {
            return this.id;
        }

        public string GetName()
        {
            return this.name;
        }

        public Texture2D GetTexture()
        {
            // Without a game state, the normal texture is used.
            if ( Game.GetGameState() != null )
            {
                if ( Game.GetGameState().GetGameMode() == GameMode.normal )
                {
                    if ( this.textureNormal == null )
                        Utils.LoadTexture( ref this.textureNormal, this.textureNormalPath );
                    return this.textureNormal;
                }
                else if ( Game.GetGameState().GetGameMode() == GameMode.nightmare )
                {
                    if ( this.textureNightmare == null )
                        Utils.LoadTexture( ref this.textureNightmare, this.textureNightmarePath );
                    return this.textureNightmare;
                }
            }
            else 
            {
                if ( this.textureNormal == null )
                    Utils.LoadTexture( ref this.textureNormal, this.textureNormalPath );
                return this.textureNormal;
            }

            // Reached only for a mode other than normal or nightmare; it returns the normal
            // texture field as it is, which is null if that texture was never loaded.
            return this.textureNormal;
        }
    }
}
