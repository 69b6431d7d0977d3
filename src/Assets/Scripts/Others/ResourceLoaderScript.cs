using UnityEngine;
using UnityEngine.UI;
///  <summary>
///  特定のアニメーションを再生する時だけ、
///  TextureArrayからSpriteファイルを取ってきて入れ替える。
///  </summary>
public class ResourceLoaderScript
	: MonoBehaviour
{
	//Resourcesと Assetsの違い。
	//AssetsはPlaymodeで直接変えられるが、実体が無くなる。
	//Resourcesは中身を見れる。

	protected bool isLoaded;



	[SerializeField]
	protected SpriteRenderer spriteRendererComponent;
	/// <summary>
	/// spriteRendererに使用したい対象の項名を入力3
	/// </summary>
	[SerializeField]
	protected string spriteName;
	/// <summary>
	/// 唯一無二のインデックスなら0
	/// </summary>
	[SerializeField]
	protected int spriteIndex;




	// Use this for initialization
	void Start()
	{

		// Replaces any renderer set in the Inspector with the one on this object.
		spriteRendererComponent = this.GetComponent<SpriteRenderer>();
		OnStart();
	}

	// Update is called once per frame
	void Update()
	{
		OnUpdate();
	}
	public virtual void OnStart()
	{
	}
	public virtual void OnUpdate()
	{
	}

	/// <summary>
	/// ロードしてくる
	/// </summary>
	public void LoadFromArray(string path)
    {

		//ビルド後のロード
		Sprite[] spriteArray = Resources.LoadAll<Sprite>(path + spriteName);
		// The path is joined to spriteName with no separator, and spriteIndex must be below the
		// number of sprites found, or this throws.
		spriteRendererComponent.sprite = spriteArray[spriteIndex];

		// This drops only the array's references; the renderer keeps its sprite.
		System.Array.Clear(spriteArray, 0, spriteArray.Length);
		isLoaded = true;
	}
	/// <summary>
	/// 解放
	/// メモリ軽くするために使う
	/// </summary>
	public void UnLoadFromArray()
	{
		Resources.UnloadAsset(spriteRendererComponent.sprite);
		spriteRendererComponent.sprite = null;
		isLoaded = false;
	}
}
