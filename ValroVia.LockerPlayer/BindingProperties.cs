/*
 * Plain settable description of one binding: the source property, the target element and
 * dependency property, an optional converter with its parameter, and relative-source options. It
 * contains no logic of its own.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ValroVia.LockerPlayer {
    /// <summary>
    /// This class encapsulates a binding between a source and a target.
    /// </summary>
    public class BindingProperties {
        /// <summary>
        /// ctor
        /// </summary>
        public BindingProperties() {
            // The ancestor level starts at 1 while every other property starts at null or false,
            // so a caller that sets only RelativeSourceAncestorType still has a level.
            RelativeSourceAncestorLevel = 1;
        }

        /// <summary>
        /// Source property name.
        /// </summary>
        public string SourceProperty {
            get;
            set;
        }

        /// <summary>
        /// Target element name.
        /// </summary>
        public string ElementName {
            get;
            set;
        }

        /// <summary>
        /// Target dependency property name.
        /// </summary>
        public string TargetProperty {
            get;
            set;
        }

        /// <summary>
        /// IValueConverter instance for conversion between source and target types.
        /// </summary>
        public IValueConverter Converter {
            get;
            set;
        }

        /// <summary>
        /// Convertion parameter.
        /// </summary>
        public object ConverterParameter {
            get;
            set;
        }

        /// <summary>
        /// If True, the source name should be interpreted as relative to the target.
        /// </summary>
        public bool RelativeSourceSelf {
            get;
            set;
        }

        /// <summary>
        /// If not null, the source name is interpreted as an ancestor type.
        /// </summary>
        public string RelativeSourceAncestorType {
            get;
            set;
        }

        /// <summary>
        /// The ancestor level where the source should be found.
        /// </summary>
        public int RelativeSourceAncestorLevel {
            get;
            set;
        }
    }
}
