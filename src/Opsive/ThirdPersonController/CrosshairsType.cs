/*
 * Holds a set of crosshair sprites and two float settings in a serializable class that Unity can
 * edit and save inside a containing component. Each field is exposed through a getter-only
 * property.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;

namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Represents the Crosshair type.
    /// </summary>
    [System.Serializable]
    public class CrosshairsType 
    {
        [SerializeField] [Tooltip("The center crosshairs sprite (optional)")]  protected Sprite m_Center;       
        [SerializeField] [Tooltip("The offset of the remaining crosshairs textures")] protected float m_Offset;
        [SerializeField] [Tooltip("The left crosshairs sprite")] protected Sprite m_Left;
        [SerializeField] [Tooltip("The top crosshairs sprite")] protected Sprite m_Top;
        [SerializeField] [Tooltip("The right crosshairs sprite")] protected Sprite m_Right;
        [SerializeField] [Tooltip("The bottom crosshairs sprite")] protected Sprite m_Bottom;
        /// <summary>
        /// New instances start at 0.05, and Unity replaces this with any value saved in the
        /// inspector.
        /// </summary>
        [SerializeField] [Tooltip("How much of an offset is applied to the left, top, right, and bottom crosshairs when there is recoil")] protected float m_AccuracyLossPercent = 0.05f;

        /// <summary>
        /// These properties have only getters, so the values change only through serialization or
        /// in subclasses, because the fields are protected.
        /// </summary>
        public Sprite Center { get { return m_Center; } }
        public float Offset { get { return m_Offset; } }
        public Sprite Left { get { return m_Left; } }
        public Sprite Top { get { return m_Top; } }
        public Sprite Right { get { return m_Right; } }
        public Sprite Bottom { get { return m_Bottom; } }
        public float AccuracyLossPercent { get { return m_AccuracyLossPercent; } }
    }
}
