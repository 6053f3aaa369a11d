; RadialBlur: the average of eight samples on the line from the pixel towards the centre
; (0.5, 0.5), at 0, 2.5, 5, ... 17.5 % of the way there.
ps_2_0
def c0, 0.5, 0.5, 0, 0      ; centre
def c1, 0.025, 0.05, 0.075, 0.1
def c2, 0.125, 0.15, 0.175, 0
dcl t0.xy
dcl_2d s0
sub r0.xy, c0, t0           ; r0 = way from the pixel to the centre
mad r2.xy, r0, c1.x, t0
mad r3.xy, r0, c1.y, t0
mad r4.xy, r0, c1.z, t0
mad r5.xy, r0, c1.w, t0
mad r6.xy, r0, c2.x, t0
mad r7.xy, r0, c2.y, t0
mad r8.xy, r0, c2.z, t0
texld r1, t0, s0            ; the pixel itself
texld r2, r2, s0
texld r3, r3, s0
texld r4, r4, s0
texld r5, r5, s0
texld r6, r6, s0
texld r7, r7, s0
texld r8, r8, s0
add r1, r1, r2
add r1, r1, r3
add r1, r1, r4
add r1, r1, r5
add r1, r1, r6
add r1, r1, r7
add r1, r1, r8
mul r1, r1, c2.x            ; average of the eight samples (1/8 = 0.125)
mov oC0, r1
