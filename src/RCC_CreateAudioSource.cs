using UnityEngine;

public class RCC_CreateAudioSource : MonoBehaviour {

    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

        // Creating gameobject.
        GameObject audioObject;
        audioObject = new GameObject(audioName);
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        // Position and rotation are copied first, so after parenting the new object sits at the
        // owner's origin with zero local offset and identity local rotation.
        audioObject.transform.parent = go.transform;
        audioObject.AddComponent<AudioSource>();
        audioObject.GetComponent<AudioSource>().minDistance = minDistance;
        audioObject.GetComponent<AudioSource>().maxDistance = maxDistance;
        audioObject.GetComponent<AudioSource>().volume = volume;
        audioObject.GetComponent<AudioSource>().clip = audioClip;
        audioObject.GetComponent<AudioSource>().loop = loop;
        // A spatial blend of 1 makes the source fully 3D, so the min and max distances above
        // control how it fades with distance.
        audioObject.GetComponent<AudioSource>().spatialBlend = 1f;
        audioObject.GetComponent<AudioSource>().outputAudioMixerGroup = Singleton<SoundManager>.Instance.soundMixer;

        if (playNow)
            audioObject.GetComponent<AudioSource>().Play();

        if (destroyAfterFinished) {

            // The removal timer starts now and lasts the clip's length in seconds, whether or not
            // playNow started it; without a clip the object is removed at once.
            if (audioClip)
                Destroy(audioObject, audioClip.length);
            else
                Destroy(audioObject);

        }

        // If gameobject has a child named "All Audio Sources", parenting with that child.
        if (go.transform.Find("All Audio Sources")) {

            // This call keeps the world position, so the source stays at the owner's origin under
            // this child.
            audioObject.transform.SetParent(go.transform.Find("All Audio Sources"));

        } else {

            audioObject.transform.SetParent(go.transform, false);

        }

        // Returning audio source.
        return audioObject.GetComponent<AudioSource>();
     
    }

    public static void NewHighPassFilter(AudioSource source, float freq, int level) {

        if (source == null)
            return;

        AudioHighPassFilter highpass;

        highpass = source.gameObject.AddComponent<AudioHighPassFilter>();
        highpass.cutoffFrequency = freq;
        // The integer level becomes the resonance Q value.
        highpass.highpassResonanceQ = level;

    }

}
