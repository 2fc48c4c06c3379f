// Stand-in for DOTween (DG.Tweening): a small working tween engine, advanced every frame with
// game time by the engine stand-in. Only the calls the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InOutSine
    }

    public abstract class Tween
    {
        internal float duracion;
        internal int vueltas = 1;
        internal Ease ease = Ease.OutQuad;
        internal Action alCompletar;
        float _tiempo;
        int _vueltasHechas;

        internal Tween() => DOTween.activos.Add(this);

        internal abstract bool Vivo { get; }

        // Puts the tween at a time within one loop.
        internal abstract void Coloca(float tiempo);

        // Returns false once the tween has ended.
        internal bool Avanza(float dt)
        {
            _tiempo += dt;
            while (_tiempo >= duracion)
            {
                Coloca(duracion);
                _vueltasHechas++;
                if ((vueltas >= 0 && _vueltasHechas >= vueltas) || duracion <= 0)
                {
                    alCompletar?.Invoke();
                    return false;
                }
                _tiempo -= duracion;
            }
            Coloca(_tiempo);
            return true;
        }
    }

    public class Tweener : Tween
    {
        readonly Transform _blanco;
        readonly Action _inicia;
        readonly Action<float> _aplica;
        bool _iniciado;

        internal Tweener(Transform blanco, float duracion, Action inicia, Action<float> aplica)
        {
            _blanco = blanco;
            this.duracion = duracion;
            _inicia = inicia;
            _aplica = aplica;
        }

        internal override bool Vivo => (object)_blanco == null || _blanco != null;

        // The start value is read when the tween starts playing.
        internal override void Coloca(float tiempo)
        {
            if (tiempo < 0 || !Vivo)
                return;
            if (!_iniciado)
            {
                _iniciado = true;
                _inicia();
            }
            float f = duracion <= 0 ? 1 : Math.Min(tiempo / duracion, 1);
            _aplica(ease == Ease.InOutSine ? (float)(-(Math.Cos(Math.PI * f) - 1) / 2) : 1 - (1 - f) * (1 - f));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float comienzo, Tween tween)> _partes = new List<(float, Tween)>();
        float _ultimoComienzo;

        internal Sequence()
        {
        }

        internal override bool Vivo => _partes.Count == 0 || _partes.Any(p => p.tween.Vivo);

        // Plays after everything before it.
        public Sequence Append(Tween t)
        {
            _ultimoComienzo = duracion;
            return Join(t);
        }

        // Plays together with the last appended.
        public Sequence Join(Tween t)
        {
            DOTween.activos.Remove(t);
            _partes.Add((_ultimoComienzo, t));
            duracion = Math.Max(duracion, _ultimoComienzo + t.duracion);
            return this;
        }

        internal override void Coloca(float tiempo)
        {
            foreach ((float comienzo, Tween tween) in _partes)
                tween.Coloca(tiempo - comienzo);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> activos = new List<Tween>();

        public static void Init()
        {
        }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float desde = 0;
            return new Tweener(null, duration, () => desde = getter(), f => setter(desde + (endValue - desde) * f));
        }

        // Called by the engine stand-in once a frame.
        internal static void Actualiza(float dt)
        {
            foreach (Tween t in activos.ToList())
                if (!t.Vivo || !t.Avanza(dt))
                    activos.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 desde = Vector3.zero;
            return new Tweener(target, duration, () => desde = target.position, f => target.position = Vector3.Lerp(desde, endValue, f));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float desde = 0;
            return new Tweener(target, duration, () => desde = target.position.x,
                f => target.position = new Vector3(desde + (endValue - desde) * f, target.position.y, target.position.z));
        }

        // Shakes around where it started, fading out, and ends there; the direction changes
        // vibrato times over the duration.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 origen = Vector3.zero, direccion = Vector3.zero;
            int tramo = -1;
            Tweener t = new Tweener(target, duration, () => origen = target.position, f =>
            {
                int actual = (int)(f * vibrato);
                if (actual != tramo)
                {
                    tramo = actual;
                    float angulo = UnityEngine.Random.Range(0f, randomness) * (float)Math.PI / 180f;
                    direccion = new Vector3((float)Math.Cos(angulo + tramo * Math.PI), (float)Math.Sin(angulo + tramo * Math.PI));
                }
                target.position = f >= 1 ? origen : origen + direccion * (strength * (1 - f));
            });
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // Plays loops times in all, from the start each time; -1 forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.vueltas = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.alCompletar = action;
            return t;
        }

        // Its holder keeps a finished tween either way: nothing here replays one.
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween => t;
    }
}
