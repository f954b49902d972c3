/*
 * UI helpers that load a scene under the Scenes folder, or fade a canvas group out over 0.8
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LoadScene : MonoBehaviour {
	public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene("Scenes/"+sceneName);
    }
    public void FadeCanvasGroup(CanvasGroup tar)
    {
        tar.DOFade(0, 0.8f);
    }
}
