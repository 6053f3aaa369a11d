; IndianInk: black or white, by comparing the luminance with a threshold of one half.
; With premultiplied alpha the test is luminance - 0.5 * a >= 0, and white is (a, a, a).
ps_2_0
def c0, 0.299, 0.587, 0.114, 0
def c1, -0.5, 0, 0, 0
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel
dp3 r1.x, r0, c0            ; r1.x = luminance
mad r1.x, r0.w, c1.x, r1.x  ; r1.x = luminance - 0.5 * a
cmp r2, r1.x, r0.w, c0.w    ; r2 = white (a) at or above the threshold, black (0) below
mov r2.w, r0.w              ; keep the alpha
mov oC0, r2
