// Stand-in for SdlDotNet's audio: music played through Tao.Sdl's SDL_mixer.
using System;
using Tao.Sdl;

namespace SdlDotNet.Audio
{
    public class Music
    {
        private readonly IntPtr handle;

        public Music(string file)
        {
            SdlMixer.Mix_OpenAudio(SdlMixer.MIX_DEFAULT_FREQUENCY, (short)SdlMixer.MIX_DEFAULT_FORMAT, SdlMixer.MIX_DEFAULT_CHANNELS, 4096);
            handle = SdlMixer.Mix_LoadMUS(file);
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException(Sdl.SDL_GetError());
            }
        }

        public void Play(int times)
        {
            SdlMixer.Mix_PlayMusic(handle, times);
        }
    }
}
