// Stand-in for the Unity engine: WWW (a real HTTP GET on a background task).
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// GET through HttpClient on a background task. While it runs,
    /// keepWaiting is true (a coroutine yielding it waits); then isDone, and text/bytes/error/texture.
    /// </summary>
    public partial class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly object s_InFlightLock = new object();
        static int s_InFlight;

        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url)
        {
            m_Url = url;
            lock (s_InFlightLock) s_InFlight++;
            Task.Run(Run);
        }

        async Task Run()
        {
            try
            {
                using (var response = await s_Client.GetAsync(m_Url).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout or aborted" : e.GetBaseException().Message;
            }
            finally
            {
                m_Done = true;
                lock (s_InFlightLock)
                {
                    s_InFlight--;
                    Monitor.PulseAll(s_InFlightLock);
                }
            }
        }

        /// <summary>Blocks until every request made so far is done (the tests tie each reply to the frame after its request).</summary>
        public static void WaitForAnswers()
        {
            lock (s_InFlightLock)
            {
                while (s_InFlight > 0) Monitor.Wait(s_InFlightLock);
            }
        }

        public bool isDone => m_Done;

        public override bool keepWaiting => !m_Done;

        /// <summary>Null on success; the message on failure or a non-2xx status.</summary>
        public string error => m_Done ? m_Error : null;

        public byte[] bytes => m_Done ? m_Bytes : new byte[0];

        public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";

        /// <summary>A Texture2D named after the URL, sized from the PNG/JPEG header (8x8 if there is none).</summary>
        public Texture2D texture
        {
            get
            {
                if (!m_Done) return new Texture2D(8, 8) { name = m_Url };
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8) { name = m_Url };
                    m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }
    }
}
