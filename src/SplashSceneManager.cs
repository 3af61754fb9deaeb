/*
 * Runs the splash sequence: Start plays menu music, hides every logo image at alpha 0, waits out
 * the screen fade when it is enabled, then fades each logo in and out one after another and loads
 * the game scene. Each entry of splashSceneElementsList pairs a sprite, its UI Image and its fade
 * settings. SpawnLogosUIImages builds those Image objects from the sprites under the scene's
 * Canvas, replacing old ones.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashSceneManager : MonoBehaviour
{
    public List<SplashSceneUIElement> splashSceneElementsList = new List<SplashSceneUIElement>();
    public float durationBetweenElements = 1f;

    public static SplashSceneManager singleton { get; private set; }

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }
        else
        {
            // A second manager destroys itself; the first one is not kept across scene loads.
            DestroyImmediate(gameObject);
        }
    }

    IEnumerator Start()
    {
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlayBackgroundMusic(SoundManager.singleton.menuBackgroundMusic);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }

        for (int i = 0; i < splashSceneElementsList.Count; i++)
        {
            splashSceneElementsList[i].elementImage.gameObject.SetActive(false);
            // Only alpha is zeroed, so the later fade to 1 starts from invisible while the image
            // keeps its tint.
            splashSceneElementsList[i].elementImage.color = new Color(splashSceneElementsList[i].elementImage.color.r,
                splashSceneElementsList[i].elementImage.color.g, splashSceneElementsList[i].elementImage.color.b, 0);
        }

        // wait for the fade screen (if it is activated) to finish fading effect
        if (FadeScreenManager.singleton != null)
        {
            if (FadeScreenManager.singleton.enableFade)
            {
                yield return new WaitForSeconds(FadeScreenManager.singleton.fadeDuration);
            }
        }
        else
        {
            Debug.LogWarning("FadeScreenManager is null. Fade won't be available");
        }


        //go thorough each element and display it
        for (int i = 0; i < splashSceneElementsList.Count; i++)
        {
            splashSceneElementsList[i].elementImage.gameObject.SetActive(true);

            // Fades in, then on completion fades out with the same length and ease, then
            // deactivates the object.
            splashSceneElementsList[i].elementImage.DOFade(1f, splashSceneElementsList[i].fadeDuration)
                .SetEase(splashSceneElementsList[i].fadeEase).OnComplete(() =>
                {
                    splashSceneElementsList[i].elementImage.DOFade(0f, splashSceneElementsList[i].fadeDuration)
                        .SetEase(splashSceneElementsList[i].fadeEase)
                        .OnComplete(() => { splashSceneElementsList[i].elementImage.gameObject.SetActive(false); });
                });

            // Waits for both fades plus the gap, e.g. fadeDuration 1 and durationBetweenElements 1
            // give 3 seconds; the callbacks above read i, so they must fire before this wait ends
            // and i advances.
            yield return new WaitForSeconds((splashSceneElementsList[i].fadeDuration * 2) + durationBetweenElements);
        }

        //when we've shown the logos, go to the main menu using fade if it is active
        if (FadeScreenManager.singleton != null)
        {
            FadeScreenManager.singleton.FadeIntoScene(GameSettings.GAME_SCENE, false);
        }
        else
        {
            SceneManager.LoadScene(GameSettings.GAME_SCENE);
        }

    }

    /// <summary>
    /// Builds one Image per sprite under the first Canvas found and stores it in the entry; entries
    /// without a sprite are logged and keep their old image.
    /// </summary>
    public void SpawnLogosUIImages()
    {
        Canvas canvasObject = FindObjectOfType<Canvas>();
        if (canvasObject == null)
        {
            Debug.LogError("We couldn't find the Canvas object in this scene. Please make sure that you have a canvas.");
            return;
        }
        Transform canvas = canvasObject.transform;

        foreach (var splashSceneElement in splashSceneElementsList)
        {
            if (splashSceneElement.logoSprite)
            {

                if (splashSceneElement.elementImage != null)
                {
                    // Removes the previous image object so repeated calls leave no duplicates.
                    DestroyImmediate(splashSceneElement.elementImage.gameObject);
                }

             
                Image newElement = new GameObject("Logo: " + splashSceneElement.logoSprite.name).AddComponent<Image>();
                newElement.sprite = splashSceneElement.logoSprite;
                // Sizes the image to the sprite's pixel size; the SetParent call below passes
                // false so the Canvas does not adjust these local values.
                newElement.SetNativeSize();
                newElement.transform.SetParent(canvas, false);

                splashSceneElement.elementImage = newElement;
            }
            else
            {
                Debug.LogError("We have found a logo with a null sprite.");
            }
        }

    }
}

/// <summary>
/// Per-logo settings; fadeDuration applies to both the fade-in and the fade-out.
/// </summary>
[System.Serializable]
public class SplashSceneUIElement
{
    public Image elementImage;
    public Sprite logoSprite;
    public float fadeDuration = 1f;
    public Ease fadeEase = Ease.Linear; 
}
