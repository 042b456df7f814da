// The JNI marshal delegates the binding generator writes beside the bindings (__NamespaceMapping__.cs), missing from the tree.
using System;

delegate void _JniMarshal_PP_V(IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L(IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PPL_V(IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPLL_V(IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate void _JniMarshal_PPD_V(IntPtr jnienv, IntPtr klass, double p0);
delegate void _JniMarshal_PPII_V(IntPtr jnienv, IntPtr klass, int p0, int p1);
