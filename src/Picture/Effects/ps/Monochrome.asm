; Monochrome: every pixel becomes the grey of its luminance (Rec. 601 weights).
; The input is premultiplied, so the grey of the premultiplied colour is already premultiplied.
ps_2_0
def c0, 0.299, 0.587, 0.114, 0
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel
dp3 r1, r0, c0              ; r1 = luminance in every component
mov r1.w, r0.w              ; keep the alpha
mov oC0, r1
