/*
 * Shows an achievement popup. ArchiveGetAnimationStart loads the named picture through the shared
 * loader and sizes it, then starts a fade that lasts as long as the "archive" clip and plays that
 * clip forward. DontViewArchive hides the popup and frees the picture.
 */
using UnityEngine;

public class Am_archive : AnimationManager 
{
	[SerializeField] private UITexture uitArchiveImg;
	[SerializeField] private TweenAlpha twaArchiveView;

	private string PlayAmName_0 = "archive";

	public void ArchiveGetAnimationStart( string mArchiveName )
	{
		twaArchiveView.enabled = false;

		uitArchiveImg.mainTexture = AbdlManager.Instance.Load_Texture( "archive" , "Archive/" + mArchiveName );
		uitArchiveImg.MakePixelPerfect ();

		// Archive-1 to Archive-6 keep their native pixel size, and every other name is drawn at 70
		// percent.
		if( mArchiveName.CompareTo( "Archive-1" ) == 0 || mArchiveName.CompareTo( "Archive-2" ) == 0 || mArchiveName.CompareTo( "Archive-3" ) == 0 ||
			mArchiveName.CompareTo( "Archive-4" ) == 0 || mArchiveName.CompareTo( "Archive-5" ) == 0 || mArchiveName.CompareTo( "Archive-6" ) == 0 )
		{
			uitArchiveImg.transform.localScale = Vector3.one;
		}
		else
		{
			uitArchiveImg.transform.localScale = new Vector3( 0.7f , 0.7f , 1 );
		}

		twaArchiveView.ResetToBeginning ();
		twaArchiveView.duration = AnimationTime( PlayAmName_0 );
		twaArchiveView.enabled = true;
		twaArchiveView.Play ();

		gameObject.SetActive (true);

		PlayAnimation ( PlayAmName_0, false );
	}

	public void DontViewArchive()
	{
		gameObject.SetActive (false);
		// Dropping the texture reference lets UnloadUnusedAssets release it.
		uitArchiveImg.mainTexture = null;

		Resources.UnloadUnusedAssets ();
	}
}
