; Invert: the colour negative. With premultiplied alpha the negative of rgb is a - rgb.
ps_2_0
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel
add r1, r0.w, -r0           ; r1.rgb = a - rgb
mov r1.w, r0.w              ; keep the alpha
mov oC0, r1
