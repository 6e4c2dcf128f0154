using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace WolfpackLibrary;

/// <summary>
/// Plays songs and sound effects at two volume levels from 0 to 1, and mutes both at once.
/// </summary>
public class AudioController
{
    private float _soundEffectVolume = SoundEffect.MasterVolume;
    private bool _muted;

    public float SongVolume
    {
        get => MediaPlayer.Volume;
        set => MediaPlayer.Volume = value;
    }

    public float SoundEffectVolume
    {
        get => _soundEffectVolume;
        set
        {
            // MasterVolume refuses values outside 0 to 1, and a step of 0.1 can overshoot 1 a little.
            _soundEffectVolume = MathHelper.Clamp(value, 0.0f, 1.0f);
            if (!_muted)
                SoundEffect.MasterVolume = _soundEffectVolume;
        }
    }

    public void PlaySong(Song song, bool repeat)
    {
        MediaPlayer.IsRepeating = repeat;
        MediaPlayer.Play(song);
    }

    public void PlaySoundEffect(SoundEffect soundEffect)
    {
        soundEffect.Play();
    }

    /// <summary>
    /// Silences songs and effects; the next call brings back the levels they had.
    /// </summary>
    public void ToggleMute()
    {
        _muted = !_muted;
        MediaPlayer.IsMuted = _muted;
        SoundEffect.MasterVolume = _muted ? 0.0f : _soundEffectVolume;
    }
}
