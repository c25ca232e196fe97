using UnityEngine;

/// <summary>
/// 마을 블록 지역 ("BlockZone") : 계절이 바뀌면 블록 타일맵의 텍스쳐를 그 계절 것으로 바꾼다 (ChunkModifier 의 기본 맵과 같이)
/// </summary>
public class BlockZone : MonoBehaviour
{
	public ChunkModifier.Seasons currSeason = ChunkModifier.Seasons.none;

	public void InitializeSeason( ChunkModifier.Seasons season )
	{
		currSeason = season;

		string sSeason = season.ToString();
		GameObject tiles = Resources.Load( "SpriteCollection/" + char.ToUpper( sSeason[0] ) + sSeason.Substring( 1 ) + "Tiles" ) as GameObject;
		Texture seasonTex = tiles.GetComponent<tk2dSpriteCollection>().spriteCollection.materials[0].mainTexture;

		tk2dTileMap[] maps = GetComponentsInChildren<tk2dTileMap>( true );
		for ( int i = 0; i < maps.Length; i++ )
		{
			maps[i].SpriteCollectionInst.materials[0].mainTexture = seasonTex;
		}
	}
}
